/*
 * Serializable container whose children DeviceDefinition.GetDataSource searches by name.
 */
using System;

namespace UIP.Common
{
    [Serializable]

    public class DataSourcesDefinition : Configuration.ElementDefinition
    {
        public DataSourcesDefinition()
        {
        }
    }
}
