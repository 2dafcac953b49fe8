/*
 * Page layout whose View, Subscriptions and Mediators are looked up by name through GetElement on
 * every read and cast with as, so a missing or differently typed child gives null; IsFirst is a
 * flag tagged with the isFirst field.
 */
using System;
using UIP.Configuration;


namespace UIP.Common
{
    [Serializable]
    public class MethodPageDefinition : LayoutDefinition
    {
        public ViewDefinition View
        {
            get
            {
                return GetElement("View") as ViewDefinition;
            }
        }
        public SubscriptionCollctionDefinition Subscriptions
        {
            get
            {
                // The key here is lowercase, unlike the "View" and "Mediators" lookups.
                return GetElement("subscriptions") as SubscriptionCollctionDefinition;
            }
        }
        public WidgetMediatorsDefinition Mediators
        {
            get
            {
                return GetElement("Mediators") as WidgetMediatorsDefinition;
            }
        }
        /// <summary>
        /// The page shown again after the method completes or is cancelled.
        /// </summary>
        [ConfigXMLField("isFirst")]
        public bool IsFirst { get; set; }

        public MethodPageDefinition()
            : base()
        {
        }
    }
}
