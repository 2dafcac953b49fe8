/*
 * Condition element that adds only a variableName string, tagged with the variableName
 * configuration field, to ElementDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ConditionDefinition : ElementDefinition
    {
        [ConfigXMLField("variableName")]
        public string variableName { get; set; }

        public ConditionDefinition()
            : base()
        { 
        }
    }
}
