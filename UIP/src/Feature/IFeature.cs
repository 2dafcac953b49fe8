using System;
using UIP.Data;

namespace UIP.Feature
{
	/// <summary>
	/// To Handle Change in Feature
	/// </summary>
	public delegate void FeatureChangedDelegate (object sender, FeatureChangedEventArgs args);

	/// <summary>
	/// Feature interface.
	/// </summary>
	public interface IFeature:IDisposable
	{

		/// <summary>
		/// Determines whether [is feature enabled] [the specified name].
		/// </summary>
		/// <returns><c>true</c> if [is feature enabled] [the specified name]; otherwise, <c>false</c>.</returns>
		/// <param name="name">Name.</param>
		bool IsFeatureEnabled (string name);

		/// <summary>
		/// Close this instance.
		/// </summary>
		void Close ();

		/// <summary>
		/// Initializes the feature.
		/// </summary>
		void InitializeFeature ();

		/// <summary>
		/// Determines whether this instance is initialized.
		/// </summary>
		/// <returns><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</returns>
		bool IsInitialized ();

		/// <summary>
		/// Raised when a feature changes state.
		/// </summary>
		event FeatureChangedDelegate FeatureChanged;
	}
}
