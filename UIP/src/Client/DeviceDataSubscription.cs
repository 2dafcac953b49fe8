/*
 * Holds a named set of device items, the session ID and priority used to read them, and the state
 * that decides when a read is due. Items are added and removed by name, and duplicates are
 * skipped. Subscribe and Unsubscribe toggle the active flag that readers check, and Unsubscribe
 * also cancels the device's pending requests for this session. Derived readers store results in
 * ResultCollection, push them to device variables through UpdateVariableCollection, and set the
 * last read time that IsExpired compares with PublishingInterval.
 */
using System;
using UIP.Common;
using UIP.Data;
using UIP.Network;

namespace UIP.Client
{
    ///
    /// Represents subscription for device tags.
    ///
    public class DeviceDataSubscription
    {
        #region private fields

        /// <summary>
        /// Identifies this subscription's requests to the device; the constructor replaces Empty
        /// with a new GUID.
        /// </summary>
        protected Guid _SessionID = Guid.Empty;
        protected IDevice _Device;
        protected ItemCollection _ItemsToSubscribeCollection = new ItemCollection();
        protected bool _IsActive;
        /// <summary>
        /// Read priority sent with each request; it defaults to 4.
        /// </summary>
        private int _SubscriptionPriority = 4;
        /// <summary>
        /// MinValue keeps IsExpired true until the first read is stamped.
        /// </summary>
        protected DateTime _lastReadTime = DateTime.MinValue;
        public bool UpdatedOnce { get; set; }

		public ItemValueResultCollection ResultCollection { get; protected set; } 
        #endregion

        public string Name { get; protected set; }

        /// <summary>
        /// Measured in seconds, since IsExpired adds it with AddSeconds; it defaults to 10.
        /// </summary>
        public int PublishingInterval { get; set; }


        public bool isUpdateOnce { get; set; }


        public DeviceDataSubscription(IDevice device)
        {
            // An unnamed subscription gets a random GUID string as its name, plus its own session
            // ID.
            Name = Guid.NewGuid().ToString();

            _SessionID = Guid.NewGuid();
            _Device = device;

            isUpdateOnce = false;
            UpdatedOnce = false;

            this.PublishingInterval = 10;

        }
        public DeviceDataSubscription(string name, IDevice device)
            : this(device)
        {
            Name = name;
        }

        #region Public Methods
 

        public bool IsActive
        {
            get { return _IsActive; }
        }
        public int Priority
        {
            get { return _SubscriptionPriority; }
            set { _SubscriptionPriority = value; }
        }

        /// <summary>
        /// Adds the item to subscription.
        /// </summary>
        /// <param name="item">Item to subscribe.</param>
        public void AddItem(Item item)
        {
            // Duplicates are detected by item name only, so a second item with the same name is
            // skipped.
            if (!ContainsItem(item.Name))
            {
                _ItemsToSubscribeCollection.Add(item);
            }
        }
        /// <summary>
        /// Appends each item name followed by a semicolon, so items Temp and Level give
        /// "Temp;Level;" and an empty collection gives an empty string. Because it is declared new,
        /// it hides Object.ToString rather than overriding it, and it runs only through this static
        /// type.
        /// </summary>
        public new string ToString()
        {
            string result = string.Empty;
            if(_ItemsToSubscribeCollection != null)
            {
                foreach(Item item in _ItemsToSubscribeCollection)
                {
                    result += item.Name + ";";
                }
            }
            return result;
        }
        /// <summary>
        /// Adds the items to subscription.
        /// </summary>
        /// <param name="items">Items</param>
        public void AddItems(ItemCollection items)
        {
            foreach (Item item in items)
            {
                AddItem(item);
            }
        }
        /// <summary>
        /// Check whether the item is present in the subscription.
        /// </summary>
        /// <param name="itemName">Item Name.</param>
        /// <returns>True if item is present else false.</returns>
        public bool ContainsItem(string itemName)
        {
            return _ItemsToSubscribeCollection.Contains(itemName);
        }

        /// <summary>
        /// Removes the item from subscription.
        /// </summary>
        /// <param name="itemName">Item name.</param>
        public void RemoveItem(string itemName)
        {
            if (ContainsItem(itemName))
            {
                _ItemsToSubscribeCollection.Remove(itemName);
            }
        }

        /// <summary>
        /// Removes all the items from subscription.
        /// </summary>
        public void RemoveAllItems()
        {
            _ItemsToSubscribeCollection.Clear();
        }
        /// <summary>
        /// Executes the subscription.
        /// </summary>
        public void Subscribe()
        {
            // UpdatedOnce is reset here so callers can tell when the first result after activation
            // has arrived.
            _IsActive = true;
            UpdatedOnce = false;
        }
        /// <summary>
        /// Cancels the subscription task.
        /// </summary>
        public void Unsubscribe()
        {
            // The flag is cleared before cancelling, so read callbacks still in flight drop their
            // responses.
            _IsActive = false;
            
            _Device.CancelRequests(_SessionID);
        }

        public bool IsExpired
        {
            get
            {
                // A read at time T with interval 10 stays unexpired until T+10 s; from that exact
                // moment on, the subscription counts as expired.
                DateTime publishingTime = _lastReadTime.AddSeconds(PublishingInterval);
                if (publishingTime.Ticks > DateTime.Now.Ticks)
                {
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// Retrieves all items in the subscription.
        /// </summary>
        /// <returns>Item collection.</returns>
        public ItemCollection GetItems()
        {
            // Returns the live collection, so changes the caller makes affect the subscription
            // itself.
            return _ItemsToSubscribeCollection;
        }

        #endregion

        #region Private Methods

        protected void UpdateVariableCollection(ItemValueResultCollection resultCollection)
        {
            foreach (ItemValueResult itemResult in resultCollection)
            {
                // Entries that are null or have a blank name are skipped. For each remaining
                // entry, the device's variable of that name is fetched or created, given the new
                // value, and then told to raise its change notification.
                if ((itemResult != null) && !string.IsNullOrWhiteSpace(itemResult.Name))
                {
                    IVariable variable = _Device.GetOrCreateVariable(itemResult.Name);
                    if (variable != null)
                    {
                        variable.UpdateValue(itemResult);
                        variable.FireValueChanged();
                    }
                }
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Private implementation of Dispose pattern.
        private void Dispose(bool disposable)
        {
            // Disposes the last results and the item collection; any reference obtained earlier
            // from GetItems then points at a disposed collection.
            if (disposable)
            {
                if (ResultCollection != null)
                {
                    ResultCollection.Dispose();
                }

                if (_ItemsToSubscribeCollection != null)
                {
                    _ItemsToSubscribeCollection.Dispose();
                }
            }
        }

        #endregion
    }
}
