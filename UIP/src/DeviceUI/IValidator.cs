using UIP.Network;
using UIP.Common;

namespace UIP.DeviceUI
{
	/// <summary>
	/// Checks a value against a ValidatorDefinition; Device and Definition are assigned before
	/// InitializeValidator runs.
	/// </summary>
	public interface IValidator
	{
		/// <summary>
		/// Sets the device.
		/// </summary>
		/// <value>The device.</value>
		IDevice Device { set; }

		/// <summary>
		/// Sets the definition.
		/// </summary>
		/// <value>The definition.</value>
		ValidatorDefinition Definition { set; }

		/// <summary>
		/// Initializes the validator.
		/// </summary>
		void InitializeValidator ();

		/// <summary>
		/// Determines whether the specified value is valid.
		/// </summary>
		/// <param name="value">The value.</param>
		bool isValid (object value);
	}
}
