/*
 * Control settings for choosing from a list: Enumeration, Property and ListType are plain strings
 * with no defaults, each tagged with its configuration field name.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class SelectFromListDefinition : ControlDefinition
    {
        [ConfigXMLField("enumeration")]
        public string Enumeration { get; set; }

        [ConfigXMLField("property")]
        public string Property { get; set; }

        [ConfigXMLField("listType")]
        public string ListType { get; set; }

        public SelectFromListDefinition()
            : base()
        {
        }
    }
}
