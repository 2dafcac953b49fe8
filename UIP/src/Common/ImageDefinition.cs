/*
 * Serializable image control with an image source string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ImageDefinition : ControlDefinition
    {
        public ImageDefinition()
        {
            // Switches off the inherited NavigationEvent flag for images.
            NavigationEvent = false;
        }

        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }
    }
}
