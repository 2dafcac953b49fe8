using System;

using UIP.Common;
using UIP.Localization;
using UIP.Network;

namespace UIP.Data
{
    /// <summary>
    /// This interface represents the DataItem
    /// </summary>
    public interface IDataItem:IDisposable
    {
		/// <summary>
		/// Identifies the item; Text holds the display label.
		/// </summary>
		string Name {
			get;
		}
		
		string Text {
			get;
		}
		
		/// <summary>
		/// The value edited by the user, which is kept separate from the device value.
		/// </summary>
		object UserValue {
			get;
			set;
		}

		/// <summary>
		/// Determines whether this instance is device item.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is device item; otherwise, <c>false</c>.
		/// </returns>
		bool IsDeviceItem
		{
			get;
		}

		/// <summary>
		/// Stores a value entered by the user, as distinct from one read from the device.
		/// </summary>
		void SetUserValue(object value);

		/// <summary>
		/// Sets the device value.
		/// </summary>
		/// <param name="itemValueResult">The item value result.</param>
		void SetDeviceValue(ItemValueResult itemValueResult);

		/// <summary>
		/// Forces the set device value.
		/// </summary>
		/// <param name="itemValueResult">The item value result.</param>
		void ForceSetDeviceValue(ItemValueResult itemValueResult);

		/// <summary>
		/// Gets the formatted text.
		/// </summary>
		/// <returns>Returns the formatted text.</returns>
		string GetFormatedText();

		/// <summary>
		/// Gets the writable value.
		/// </summary>
		/// <returns>Returns the writable value.</returns>
		ItemValue GetWritableValue();

		/// <summary>
		/// Gets the item to read.
		/// </summary>
		/// <returns>Returns the item to read.</returns>
		Item GetItemToRead();
	}
}
