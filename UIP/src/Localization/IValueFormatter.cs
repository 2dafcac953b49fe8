using System;
using UIP.Network;
using UIP.Common;

namespace UIP.Localization
{
	/// <summary>
	/// Solely for the purposes of formatting a given value
	/// </summary>
	public interface IValueFormatter:IDisposable
	{
		/// <summary>
		/// Formats the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="formatString">The format string.</param>
		string Format (object value, string formatString);

		/// <summary>
		/// Initialize this formatter.
		/// </summary>
		void Initialize ();

		/// <summary>
		/// Gets or sets the device.
		/// </summary>
		/// <value>The device.</value>
		IDevice Device { get; set;}

		/// <summary>
		/// Gets or sets the definition.
		/// </summary>
		/// <value>The definition.</value>
		FormatterDefinition Definition { get; set;}

	}
	/// <summary>
	/// Solely for the purposes of formatting a given value
	/// </summary>
	public interface IValueRangeFormatter:IValueFormatter
	{
		/// <summary>
		/// Hides the string-returning Format; this version returns an object, such as a range,
		/// instead of text.
		/// </summary>
		object Format (object value, string formatString);
	}
}
