/*
 * A subscription collection element that adds no fields to ElementDefinition.
 */
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class SubscriptionCollctionDefinition : ElementDefinition
    {
    }
}
