/*
 * A subscribe-item configuration element with no fields beyond those of ElementDefinition.
 */
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class SubscribeItemDefination : ElementDefinition
    {

    }
}
