/*
 * Serializable item naming its simulator as a string, which stays null until configured.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class SimulationItemDefinition : ElementDefinition
    {
        [ConfigXMLField("simulator")]
        public string Simulator
        {
            get;
            set;
        }
    }
}
