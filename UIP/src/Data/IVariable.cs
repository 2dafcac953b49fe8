using System;
using UIP.Common;
using UIP.Localization;

using UIP.Network;

namespace UIP.Data
{
	/// <summary>
	/// The event handler used to inform the events instructing the ui about the property changes
	/// </summary>
	public delegate void ValueChangedDelegate (object sender, ValueChangedEventArgs args);

	/// <summary>
	/// A named device value with change notification, refresh dependencies, caching rules and
	/// formatting.
	/// </summary>
	public interface IVariable:System.IDisposable
	{

		/// <summary>
		/// Raised when the value changes; FireValueChanged lets a caller raise it directly.
		/// </summary>
		event ValueChangedDelegate ValueChanged;

		string Name { get; }

		object Value { get; }

		DateTime Updated { get; }

		/// <summary>
		/// Gets the device.
		/// </summary>
		/// <value>The device.</value>
	    IDevice Device { get; }

		/// <summary>
		/// A related variable that supplies this variable's unit.
		/// </summary>
		IVariable Unit { get; }

		/// <summary>
		/// Gets the refresh variables.
		/// </summary>
		/// <value>The refresh variables.</value>
		VariableCollection RefreshVariables { get;}

		/// <summary>
		/// Determines whether the specified variable is expired.
		/// </summary>
		/// <value><c>true</c> if this instance is expired; otherwise, <c>false</c>.</value>
		bool IsExpired{ get; }

		/// <summary>
		/// Determines whether if the variable can be cached
		/// </summary>
		/// <value><c>true</c> if cacheable; otherwise, <c>false</c>.</value>
		bool IsCacheable{ get; }

		/// <summary>
		/// Gets the ValueFormatter.
		/// </summary>
		/// <value>The formatter.</value>
		IValueFormatter Formatter { get; }

		/// <summary>
		/// Gets the last Read Timestamp
		/// </summary>
		/// <value>The last writing time.</value>
	    DateTime LastReadTimeStamp { get; }

		
		/// <summary>
		/// This method will be called only once after the device is completely built.
		/// </summary>
		void Initialize ();

		/// <summary>
		/// Accepts a raw value; the other overload takes a device read result.
		/// </summary>
		void UpdateValue (object value);

		/// <summary>
		/// Updates the value.
		/// </summary>
		/// <param name="valueResult">The value result.</param>
		void UpdateValue (ItemValueResult valueResult);

		/// <summary>
		/// Fires the value changed.
		/// </summary>
		void FireValueChanged ();

		/// <summary>
		/// Close variable and associated device.
		/// </summary>
		void Close ();
	}
}
