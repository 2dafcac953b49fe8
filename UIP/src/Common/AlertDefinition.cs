/*
 * Configuration record for an alert. It holds a resolution text, an alert code, and the names of
 * its acknowledge, active and severity items. ConfigXMLField maps each of these to a configuration
 * field. StatusDefinition and AlertConditionDefinition build on this class.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class AlertDefinition : ElementDefinition
    {
        /// <summary>
        /// Every backing field starts as string.Empty, so a property reads as an empty string
        /// rather than null until something assigns it.
        /// </summary>
        string _resolution = string.Empty;
        private string _acknowledgeItemName = string.Empty;
        private string _activeItemName = string.Empty;
        private string _severityItemName = string.Empty;
        private string _code = string.Empty;

        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        [ConfigXMLField("acknowledgeItem")]
        public string AcknowledgeItemName
        {
            get { return _acknowledgeItemName; }
            set { _acknowledgeItemName = value; }
        }

        [ConfigXMLField("activeItem")]
        public string ActiveItemName
        {
            get { return _activeItemName; }
            set { _activeItemName = value; }
        }

        [ConfigXMLField("severityItem")]
        public string SeverityItemName
        {
            get { return _severityItemName; }
            set { _severityItemName = value; }
        }
        [ConfigXMLField("code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
}
}
