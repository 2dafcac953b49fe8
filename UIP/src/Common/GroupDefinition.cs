/*
 * Configuration record for a group of default PV values. Three properties are named DefaultPV1 to
 * DefaultPV3. Six more are named by row two or three and column one to three. ConfigXMLField maps
 * each one to the field of the same name.
 */
#region Using Directives

using System;
using UIP.Configuration;

#endregion

namespace UIP.Common
{
    [Serializable]
    public class GroupDefinition : ElementDefinition
    {

        /// <summary>
        /// None of these auto-properties has an initializer, so any default the configuration omits
        /// reads as null.
        /// </summary>
        [ConfigXMLField("defaultPV1")]
        public string DefaultPV1 { get; set; }

        [ConfigXMLField("defaultPV2")]
        public string DefaultPV2 { get; set; }

        [ConfigXMLField("defaultPV3")]
        public string DefaultPV3 { get; set; }

        [ConfigXMLField("defaultRow2Column1PV")]
        public string DefaultRow2Column1PV { get; set; }

        [ConfigXMLField("defaultRow2Column2PV")]
        public string DefaultRow2Column2PV { get; set; }

        [ConfigXMLField("defaultRow2Column3PV")]
        public string DefaultRow2Column3PV { get; set; }

        [ConfigXMLField("defaultRow3Column1PV")]
        public string DefaultRow3Column1PV { get; set; }

        [ConfigXMLField("defaultRow3Column2PV")]
        public string DefaultRow3Column2PV { get; set; }

        [ConfigXMLField("defaultRow3Column3PV")]
        public string DefaultRow3Column3PV { get; set; }

    }
}
