/*
 * Wraps configuration elements in a read-only observable view and can dispose the elements it
 * holds. ToReadOnlyCollection copies the items into a new list, so the view is a snapshot that
 * does not follow later changes to the source collection.
 */
using System;
using System.Collections.ObjectModel;
using UIP.Util;

namespace UIP.Configuration
{
    public class ReadOnlyObservableConfigurationElementCollection : ReadOnlyObservableCollection<IConfigurationElement>, IDisposable
	{
		public ReadOnlyObservableConfigurationElementCollection(ObservableCollection<IConfigurationElement> collection)
			: base(collection)
		{
		}

		public static ReadOnlyObservableConfigurationElementCollection ToReadOnlyCollection(ConfigurationElementCollection collection)
		{
			var newCollection = new ObservableCollection<IConfigurationElement>();
			// A null source yields an empty view rather than an error.
			if (collection != null)
			{
				foreach (IConfigurationElement item in collection)
				{
					newCollection.Add(item);
				}
			}
			return new ReadOnlyObservableConfigurationElementCollection(newCollection);
		}

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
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
                if(this.Items != null)
                {
                    // Items is the wrapped list, so clearing it empties the view once its elements
                    // are disposed.
                    this.Items.Clear();
                }
            }
        }
	}
}
