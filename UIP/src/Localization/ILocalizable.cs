/*
 * Implemented by objects that react when the culture changes.
 */
namespace UIP.Localization
{
	public interface ILocalizable
	{
		void OnCultureChanged(string culture);
	}
}
