using System;

using UIP.Core;

namespace UIP.Localization
{
	/// <summary>
	/// The language change delegate.
	/// </summary>
	public delegate void LanguageChangedDelegate (string culture);

	public interface IResourceProvider:System.IDisposable
	{
		/// <summary>
		/// Language Change Delegate.
		/// </summary>
		event LanguageChangedDelegate LanguageChanged;

		/// <summary>
		/// Get Resourec for a given culture.
		/// </summary>
		/// <param name="lookupString">String for which to get the resourc.</param>
		string GetString (string lookupString);

		/// <summary>
		/// Gets or sets the Language.
		/// </summary>
		/// <value>Language in wich the Resource should be changed.</value>
		string LanguageChange { get; set; }

		/// <summary>
		/// To free all the memory used by the Resource provider.
		/// </summary>
		void Dispose ();

		/// <summary>
		/// Loads this instance.
		/// </summary>
		/// <param name="resourceFile">The resource file.</param>
		bool Load (string resourceFile);

		/// <summary>
		/// The package that resource files are loaded from.
		/// </summary>
		IUIPPackage Package { get; set;}
	}
}
