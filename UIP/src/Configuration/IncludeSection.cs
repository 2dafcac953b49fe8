/*
 * Handles "include" entries by loading each referenced configuration file through the shared
 * configuration, one after another in document order.
 */
using UIP.Util;

namespace UIP.Configuration
{
	public class IncludeSection : Section
	{
		public IncludeSection(string name, IConfiguration configuration)
			: base(name, configuration)
		{
		}

		public override void Process(ConfigXmlReader configXmlReader)
		{
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
			while (configXmlReader.Read())
			{
				if (configXmlReader.IsStartElement() && (configXmlReader.Name == "include"))
				{
					string configFilePath = configXmlReader.GetAttribute("path");
					// The included file is loaded in full before the reader moves on to the next
					// entry.
					_Configuration.Load(configFilePath);
				}
			}
		}
	}
}
