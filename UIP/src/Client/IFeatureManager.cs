using System;

namespace UIP.Client
{
	/// <summary>
	/// Interface containing the methods to handle the Features
	/// </summary>
	public interface IFeatureManager:IDisposable
	{
		/// <summary>
		/// Initializes the features.
		/// </summary>
		void InitializeFeatures ();

		/// <summary>
		/// Determines if the supplied FeatureSet string evaluates to true.
		/// </summary>
		/// <param name="expressionString">The expression string.</param>
		bool IsFeatureSetMatch (string expressionString);

		/// <summary>
		/// To Check if the feature enabled.
		/// </summary>
		/// <returns><c>true</c> if is feature enabled the specified name; otherwise, <c>false</c>.</returns>
		/// <param name="name">Name.</param>
		bool IsFeatureEnabled (string name);

		/// <summary>
		/// Clears all Features from memory. Dynamic features will also be removed.
		/// </summary>
		void Clear ();

		/// <summary>
		/// Is the Feature Manager loaded and configured.
		/// </summary>
		bool IsFeatureInitialized ();
	}
}
