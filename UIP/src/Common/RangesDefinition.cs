/*
 * Two range elements: DynamicRangeDefinition names a variable through variableName, while
 * RangeDefinition holds minValue and maxValue as unparsed strings with no check that one is below
 * the other.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class DynamicRangeDefinition : ElementDefinition
    {
        [ConfigXMLField("variableName")]
        public string variableName { get; set; }

        public DynamicRangeDefinition()
            : base()
        { 
        }
    }

    [Serializable]
    public class RangeDefinition : ElementDefinition
    {
        [ConfigXMLField("minValue")]
        public string minValue { get; set; }

        [ConfigXMLField("maxValue")]
        public string maxValue { get; set; }

        public RangeDefinition()
            : base()
        { 
        }
    }

}
