/*
 * Tells whether a feature change added or removed a feature.
 */
namespace UIP.Feature
{
	public enum FeatureActionType
	{
		Added = 0,
		Removed = 1
	}
}
