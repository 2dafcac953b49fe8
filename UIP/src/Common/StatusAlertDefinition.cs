/*
 * Declares serializable status alert types: a widget type, an alert that carries one resolution
 * text, and two grouping element types that add no members.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class StatusAlertWidgetDefinition : WidgetDefinition
    {
    }
    [Serializable]
    public class StatusAlertDefinition : ElementDefinition
    {
        [ConfigXMLField("resolution")]
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }
        /// <summary>
        /// Starts as an empty string, so Resolution reads as empty rather than null when no
        /// resolution attribute sets it.
        /// </summary>
        private string _resolution = string.Empty;
       
    }
    [Serializable]
    public class StatusAlertGroupDefinition : ElementDefinition
    {
    }
    [Serializable]
    public class StatusAlertGroupsDefinition : ElementDefinition
    {
    }
}
