using System;

using UIP.Core;

namespace UIP.Client
{
	/// <summary>
	/// This class is used to represent the event argument of DataItemValue related events.
	/// </summary>
	public class DataItemEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the <see cref="UIP.Data.DataItem"/> associated with the event.
		/// </summary>
		/// <value>The <see cref="UIP.Data.DataItem"/> associated with the event.</value>
		public UIP.Data.DataItem Item { get; protected set; }

		/// <summary>
		/// This constructor creates <see cref="DataItemEventArgs"/> instances.
		/// </summary>
		public DataItemEventArgs(UIP.Data.DataItem dataItem)
		{
			// The reference is stored as given, so handlers see the same DataItem instance the
			// sender holds, and a null item is not rejected.
			Item = dataItem;
		}

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemAddedEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemDisabledEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemEnabledEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemHiddenEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemReadEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemRemovedEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemValueChangedEventDelegate(object sender, DataItemEventArgs eventArgs);

		/// <summary>
		/// This delegate is the event handler for handling the DataItemValue events.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="UIP.Client.DataItemEventArgs"/> instance containing the event data.</param>
		public delegate void DataItemVisibleEventDelegate(object sender, DataItemEventArgs eventArgs);
	}
}
