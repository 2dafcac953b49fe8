/*
 * Widget definition extended with a DefaultMethodPath string, tagged with the defaultMethodPath
 * configuration field.
 */
using System;
using UIP.Configuration;
namespace UIP.Common
{
    [Serializable]
    public class MethodWidgetDefinition : WidgetDefinition
    {
        [ConfigXMLField("defaultMethodPath")]
        public string DefaultMethodPath { get; set; }

        public MethodWidgetDefinition() : base()
        {
        }

    }
}
