using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// Adds image paths for active and inactive status to the WidgetDefinition settings; both start
    /// null.
    /// </summary>
    [Serializable]
    public class AlertGroupDefinition : WidgetDefinition
    {
        /// <summary>
        /// The image source when device status is active
        /// </summary>
        [ConfigXMLField("activeImageSource")]
        public string ActiveImageSource { get; set; }

        /// <summary>
        /// The image source when device status is inactive
        /// </summary>
        [ConfigXMLField("inActiveImageSource")]
        public string InActiveImageSource { get; set; }

    }
}
