/*
 * Server device definition with configuration path, configuration type and unique id type strings.
 * DeviceDefinition returns it from its child named ServerDevice through SeverDeviceDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ServerDeviceDefinition : ElementDefinition
    {
        [ConfigXMLField("configurationPath")]
        public string ConfigurationPath
        {
            get;
            set;
        }

        [ConfigXMLField("configurationType")]
        public string ConfigurationType
        {
            get;
            set;
        }

        [ConfigXMLField("uniqueIdType")]
        public string UniqueIdType
        {
            get;
            set;
        }
    }
}
