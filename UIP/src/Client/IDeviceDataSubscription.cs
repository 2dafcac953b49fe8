using System;
using System.Xml.Serialization;

using UIP.Configuration;
using UIP.Feature;
using UIP.Network;

namespace UIP.Client
{
	/// <summary>
	/// This interface declares the members that customized classes have to implement in order to create custom
	/// device data subscriptions.
	/// </summary>
	public interface IDeviceDataSubscription:IDisposable
	{
		/// <summary>
		/// This property represents the unique name for the subscription
		/// </summary>
		string Name{get;}

		/// <summary>
		/// This property gets/sets the publishing interval in milliseconds
		/// </summary>
		int PublishingInterval{get;set;}

		/// <summary>
		/// This property is a flag to notify DataSource to do a initial update at the subscription creation
		/// </summary>
		bool isUpdateOnce { get; set; }

		/// <summary>
		/// Marks that the initial update requested through isUpdateOnce has already been done.
		/// </summary>
		bool UpdatedOnce { get; set; }

		/// This property represents values corresponding to the items in the subscription
		UIP.Data.ItemValueResultCollection ResultCollection {get;}

	    /// <summary>
        /// Returns true if the results haven't been read recently
        /// </summary>
	    bool IsExpired{get;}

		/// <summary>
		/// Reports whether the subscription is currently active, which is separate from IsExpired.
		/// </summary>
		bool IsActive { get; }

        /// <summary>
        /// Indicates the request priority
        /// </summary>
        int Priority{get;set;}

        /// <summary>
        /// Subscription request to system.
        /// </summary>
        void Subscribe();

        /// <summary>
        /// Unsubscription request to the service.
        /// </summary>
        void Unsubscribe();

        /// <summary>
        /// Adds an Item to the underlying Collection of Items
        /// </summary>
        /// <param name="item"></param>
        void AddItem(UIP.Data.Item item);

        /// <summary>
        /// Adds a collection of Items to the underlying collection of Items
        /// </summary>
        /// <param name="items"></param>
        void AddItems(UIP.Data.ItemCollection items);

        /// <summary>
        /// Removes an Item corresponding to itemName to the underlying Collection of Items
        /// </summary>
        /// <param name="itemName"></param>
        void RemoveItem(string itemName);
        
        /// <summary>
        /// Checks if an Item corresponding to itemName is part of the underlying Collection of Items
        /// </summary>
        /// <param name="itemName"></param>
        bool ContainsItem(string itemName);

		/// <summary>
		/// Event raised when the reading cycle completes.
		/// </summary>
		event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent;

		/// <summary>
		/// Runs one reading cycle; its completion is reported through DeviceSubscriptionEvent.
		/// </summary>
		void Execute();
		/// <summary>
		/// Redeclared so implementations are expected to give a descriptive string.
		/// </summary>
		string ToString();
		/// <summary>
		/// Returns the items the subscription currently holds.
		/// </summary>
		UIP.Data.ItemCollection GetItems();
	}
}
