/*
 * Data source definition with configuration path, configuration type and unique id type strings,
 * plus read, write and retry delays as integers. DeviceDefinition.GetDataSource finds it by name
 * among the DataSources children.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]

    public class DataSourceDefinition : Configuration.ElementDefinition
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

        /// <summary>
        /// All three delays start at 0 because no constructor sets them, and no range check
        /// applies.
        /// </summary>
        [ConfigXMLField("readDelay")]
        public int ReadDelay
        {
            get;
            set;
        }

        [ConfigXMLField("writeDelay")]
        public int WriteDelay
        {
            get;
            set;
        }

        [ConfigXMLField("retryDelay")]
        public int RetryDelay
        {
            get;
            set;
        }

    }
}
