/*
 * Button definition that adds an image source string to ButtonDefinition's action and alignment
 * settings.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ImageButtonDefinition : ButtonDefinition
    {
        [ConfigXMLField("imageSource")]
        public string ImageSource
        {
            get;
            set;
        }
    }
}
