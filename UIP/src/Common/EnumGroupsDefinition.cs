/*
 * Two element types: EnumGroupsDefinition adds no members, while EnumGroupDefinition adds a
 * Condition string tagged with the condition field.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class EnumGroupsDefinition : ElementDefinition
    {
        public EnumGroupsDefinition()
            : base()
        { 
        }
    }

    [Serializable]
    public class EnumGroupDefinition : ElementDefinition
    {
        [ConfigXMLField("condition")]
        public string Condition { get; set; }

        public EnumGroupDefinition()
            : base()
        {
        }
    }

}
