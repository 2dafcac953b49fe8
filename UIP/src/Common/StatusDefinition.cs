/*
 * A status definition built on AlertDefinition that redeclares the acknowledge and severity item
 * properties with its own backing fields.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class StatusDefinition : AlertDefinition
    {
        string _resolution = string.Empty;
        private string  _acknowledgeItemName= string.Empty;
        private string _severityItemName = string.Empty;

        /// <summary>
        /// These hide the base properties. A StatusDefinition used through an AlertDefinition
        /// reference reads the base fields, not these.
        /// </summary>
        [ConfigXMLField("acknowledgeItem")]
        public string AcknowledgeItemName
        {
            get { return _acknowledgeItemName; }
            set { _acknowledgeItemName = value; }
        }

        [ConfigXMLField("severityItem")]
        public string SeverityItemName
        {
            get { return _severityItemName; }
            set { _severityItemName = value; }
        }
    }
}
