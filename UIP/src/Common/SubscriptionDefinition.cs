/*
 * Configuration for a subscription, holding a publishing interval, an update-once flag and a
 * priority, each mapped by ConfigXMLField.
 */
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class SubscriptionDefinition : ElementDefinition
    {
     

        [ConfigXMLField("publishingInterval")]
        public int PublishingInterval
        {
            get; set;
        }

        [ConfigXMLField("updateOnce")]
        public bool UpdateOnce
        {
            get;
            set;
        }

        /// <summary>
        /// Priority is 2 unless configured. The interval defaults to 0 and updateOnce to false.
        /// </summary>
        private int _Priority = 2;

        [ConfigXMLField("priority")]
        public int Priority
        {

            get { return _Priority; }
            set { _Priority = value; }

        }
    }
}
