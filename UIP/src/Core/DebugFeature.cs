using UIP.Core;

namespace UIP.Core
{
	/// <summary>
	/// UIP Manager Debug feature
	/// </summary>
	public class DebugFeature : Feature.FeatureBase
	{
		public DebugFeature( string value, Network.IDevice device ): base(value,device)
		{
		}
		/// <summary>
		/// Any name, even null or empty, reports the feature disabled.
		/// </summary>
		public override bool IsFeatureEnabled(string name)
		{
			return false;
		}

	}
}
