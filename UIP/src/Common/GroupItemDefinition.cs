/*
 * Configuration record for a group item. It holds nine priorities, pv1Priority through
 * pv9Priority, and ConfigXMLField maps each to the configuration field of the same name.
 */
#region Using Directives

using System;
using UIP.Configuration;

#endregion

namespace UIP.Common
{
    [Serializable]
    public class GroupItemDefinition : ElementDefinition
    {
        /// <summary>
        /// The priorities are plain strings with no initializer, so an omitted one is null and no
        /// numeric range is checked here.
        /// </summary>
        [ConfigXMLField("pv1Priority")]
        public string pv1Priority { get; set; }

        [ConfigXMLField("pv2Priority")]
        public string pv2Priority { get; set; }

        [ConfigXMLField("pv3Priority")]
        public string pv3Priority { get; set; }

        [ConfigXMLField("pv4Priority")]
        public string pv4Priority { get; set; }

        [ConfigXMLField("pv5Priority")]
        public string pv5Priority { get; set; }

        [ConfigXMLField("pv6Priority")]
        public string pv6Priority { get; set; }

        [ConfigXMLField("pv7Priority")]
        public string pv7Priority { get; set; }

        [ConfigXMLField("pv8Priority")]
        public string pv8Priority { get; set; }

        [ConfigXMLField("pv9Priority")]
        public string pv9Priority { get; set; }
    }
}
