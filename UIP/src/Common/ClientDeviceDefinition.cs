/*
 * Serializable client device definition holding string paths and type names for configuration,
 * device configuration, unique id and resources. DeviceDefinition returns it from its child named
 * ClientDevice.
 */
using System;
using UIP.Configuration;
using UIP.Util;

namespace UIP.Common
{
    [Serializable]
    public class ClientDeviceDefinition : ElementDefinition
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

        /// <summary>
        /// The tag reads deviceConfigPath, while the property is DeviceConfigurationPath and its
        /// sibling's tag is deviceConfigurationType.
        /// </summary>
        [ConfigXMLField("deviceConfigPath")]
        public string DeviceConfigurationPath
        {
            get;
            set;
        }

        [ConfigXMLField("deviceConfigurationType")]
        public string DeviceConfigurationType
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

        [ConfigXMLField("resourcePath")]
        public string ResourcePath
        {
            get;
            set;
        }
    }
}
