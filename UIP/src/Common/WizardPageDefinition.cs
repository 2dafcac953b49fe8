/*
 * Wizard page widget with success and failure description strings and an accessor for its UI
 * child.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class WizardPageDefinition : WidgetDefinition
    {
        public UIDefinition UI
        {
            get
            {
                // No presence check is made first; a UI child of another type gives null through
                // the as cast.
                return GetElement("UI") as UIDefinition;
            }
        }

        [ConfigXMLField("successDescription")]
        public string SuccessDescription { get; set; }

        [ConfigXMLField("failedDescription")]
        public string FailedDescription { get; set; }
    }
}
