/*
 * Image control with a default state name.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ImageStateDefinition : ControlDefinition
    {
        [ConfigXMLField("defaultState")]
        public string DefaultState
        {
            get;
            set;
        }

        public ImageStateDefinition()
        {
            // State starts as "Active", and the inherited Type is set to "image".
            DefaultState = "Active";
            Type = "image";
        }
    }
}
