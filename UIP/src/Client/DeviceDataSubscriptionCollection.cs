/*
 * Holds device data subscriptions keyed by each item's Name, so they can be looked up by name.
 * Disposing the collection disposes every non-null subscription and then empties it.
 */
using System;
using System.Collections.Generic;

namespace UIP.Client
{
	public class DeviceDataSubscriptionCollection : System.Collections.ObjectModel.KeyedCollection<string, IDeviceDataSubscription>, IDisposable
	{
		/// <summary>
		/// Names must be unique; adding a second subscription with an existing Name makes the base
		/// collection throw.
		/// </summary>
		protected override string GetKeyForItem(IDeviceDataSubscription item)
		{
			return item.Name;
		}
		public void Dispose()
		{
            Dispose(true);
            GC.SuppressFinalize(this);
		}
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                IEnumerator<IDeviceDataSubscription> enumer = GetEnumerator();

                while (enumer.MoveNext() == true)
                {
                    IDeviceDataSubscription item = enumer.Current;
                    if (item != null) 
                    {
                         item.Dispose();
                        item = null;
                    }
                }
                // Items are cleared only after the loop, so the enumerator is never invalidated
                // mid-iteration.
                base.ClearItems();
            }
        }
	}
}
