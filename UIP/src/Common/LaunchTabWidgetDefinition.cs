/*
 * Serializable launch definition with a target string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class LaunchTabWidgetDefinition : ElementDefinition
    {
        public LaunchTabWidgetDefinition()
        {
            // Target defaults to "Tab", whereas LaunchWidgetDefinition leaves it null.
            Target = "Tab";
        }

        [ConfigXMLField("target")]
        public string Target { get; set; }
    }
}
