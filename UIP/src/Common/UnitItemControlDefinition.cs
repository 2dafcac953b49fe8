/*
 * Control settings naming a PressureItem and a TemperatureItem as strings, each tagged with its
 * configuration field name; both stay null unless set.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class UnitItemControlDefinition : ControlDefinition
    {
        public UnitItemControlDefinition()
            : base()
        {
                        
        }

        [ConfigXMLField("pressureItem")]
        public string PressureItem { get; set; }

        [ConfigXMLField("temperatureItem")]
        public string TemperatureItem { get; set; }
    }
}
