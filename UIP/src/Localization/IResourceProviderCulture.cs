/*
 * Lets a resource provider have its current UI culture set by name.
 */
namespace UIP.Localization
{
	public interface IResourceProviderCulture
	{
		void SetCurrentUICulture (string culture);
	}
}
