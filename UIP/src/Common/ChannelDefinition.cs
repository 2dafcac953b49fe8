/*
 * Serializable channel definition holding, as strings, a provider type and the types and
 * data-source settings for finding and connecting devices. Each value is a plain tagged property,
 * and nothing is validated here.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ChannelDefinition : ElementDefinition
    {
        [ConfigXMLField("providerType")]
        public string ProviderType
        {
            get;
            set;
        }

        [ConfigXMLField("deviceFinderType")]
        public string DeviceFinderType
        {
            get;
            set;
        }

        /// <summary>
        /// Stored independently of DeviceFinderDataSourceType; nothing checks that the two are set
        /// together.
        /// </summary>
        [ConfigXMLField("deviceFinderDataSourceConfigurationPath")]
        public string DeviceFinderDataSourceConfigurationPath
        {
            get;
            set;
        }

        [ConfigXMLField("deviceFinderDataSourceType")]
        public string DeviceFinderDataSourceType
        {
            get;
            set;
        }

        [ConfigXMLField("deviceConnectorType")]
        public string DeviceConnectorType
        {
            get;
            set;
        }
    }
}
