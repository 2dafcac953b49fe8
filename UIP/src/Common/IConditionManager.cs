using System;
using UIP.Data;
using UIP.Network;

namespace UIP.Common
{
	/// <summary>
	/// Interface to IConditionManager
	/// </summary>
	public interface IConditionManager:IDisposable
	{
		/// <summary>
		/// Determines whether [is condition valid] [the specified name].
		/// </summary>
		/// <returns><c>true</c> if [is condition valid] [the specified name]; otherwise, <c>false</c>.</returns>
		/// <param name="name">Name.</param>
		bool IsConditionValid (string name);

		/// <summary>
		/// Initializes the conditions.
		/// </summary>
		void InitializeConditions ();
	}
}
