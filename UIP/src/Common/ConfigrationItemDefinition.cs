/*
 * Adds a dataItemName field to the FDAVariableDefinition configuration; it reads as an empty
 * string until set.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class ConfigrationItemDefinition : FDAVariableDefinition
    {
        private string _dataItemName = string.Empty;
        [ConfigXMLField("dataItemName")]
        public string DataItemName
        {
            get { return _dataItemName; }
            set { _dataItemName = value; }
        }
    }
}
