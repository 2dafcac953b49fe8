/*
 * Stores configuration elements keyed by their Name, which gives both ordered access and lookup by
 * name, and can dispose every element it holds. Adding a second element with a name already
 * present throws, as KeyedCollection does for duplicate keys.
 */
using System;
using System.Collections.ObjectModel;

namespace UIP.Configuration
{
	[Serializable]
	public class ConfigurationElementCollection : KeyedCollection<string, IConfigurationElement>, IDisposable
	{
        public ConfigurationElementCollection() : base()
        {
        }
		protected override string GetKeyForItem(IConfigurationElement item)
		{
			return item.Name;
		}

		public ConfigurationElement[] ToArray()
		{
			ConfigurationElement[] confElementArray = new ConfigurationElement[Count];
			for (int i = 0; i < Count; i++)
			{
				// An item that is an IConfigurationElement but not a ConfigurationElement becomes
				// a null entry, which keeps array positions aligned with the collection.
				confElementArray[i] = Items[i] as ConfigurationElement;
			}
			return confElementArray;
		}

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                var enumerator = this.GetEnumerator();
                if (enumerator != null)
                    while (enumerator.MoveNext())
                    {
                        var element = enumerator.Current;
                        if (element != null)
                        {
                            element.Dispose();
                            element = null;
                        }
                    }
                // Clearing after disposal leaves the collection empty, so it holds no disposed
                // elements.
                this.ClearItems();
            }
        }
	}
}
