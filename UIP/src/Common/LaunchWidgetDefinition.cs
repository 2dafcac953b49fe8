/*
 * Launch definition whose target string stays null until set, unlike LaunchTabWidgetDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class LaunchWidgetDefinition : ElementDefinition
    {
        public LaunchWidgetDefinition()
        {
        }

        [ConfigXMLField("target")]
        public string Target { get; set; }
    }
}
