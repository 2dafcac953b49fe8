using System;
using System.Collections.Generic;

namespace UIP.Common
{
    /// <summary>
    /// Key=value bag for connection and identity data ("CONNECTION_TYPE", "DeviceID", ...).
    /// Reading an absent key gives null rather than throwing.
    /// </summary>
    [Serializable]
    public class NamedProperties : Dictionary<string, string>, IDisposable
    {
        public NamedProperties()
        {
        }

        public NamedProperties(IDictionary<string, string> properties)
            : base(properties)
        {
        }

        public new string this[string key]
        {
            get
            {
                string value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }

        public string GetValueAsString(string key)
        {
            return this[key];
        }

        /// <summary>
        /// A missing or null value gives an empty string.
        /// </summary>
        public string GetFailSafeString(string key)
        {
            return this[key] ?? string.Empty;
        }


        public void Dispose()
        {
            Clear();
        }
    }
}
