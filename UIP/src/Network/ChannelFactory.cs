/*
 * Turns channel names into providers and connectors, using the channel definitions in the
 * application's device registry configuration. GetChannel reads the CONNECTION_TYPE property, gets
 * a provider through GetChannelProvider, and asks that provider for a channel. GetDeviceConnector
 * uses the same property to build a connector. Providers are created once per name and kept in a
 * static map that all callers share, while a new connector is created on every call.
 */
using System;
using System.Collections.Generic;
using UIP.Core;
using UIP.Common;
using UIP.Util;

namespace UIP.Network
{
	public abstract class ChannelFactory
	{
		/// <summary>
		/// Keyed by channel name. It holds only providers that were created successfully, so a name
		/// that failed to resolve is tried again on the next call.
		/// </summary>
		private static Dictionary<string, IChannelProvider> _ChannelProviderMap = new Dictionary<string, IChannelProvider>();
		
        public static IChannelProvider GetChannelProvider(string name, IUIPApplication uipApplication)
        {
			if (!_ChannelProviderMap.ContainsKey(name))
			{
				ChannelDefinition definition = uipApplication.DeviceRegistry.Configuration.GetChannelDefinition(name);
				if (definition != null)
				{
					Type type = TypeLoader.LoadType(definition.ProviderType);
					if (type != null)
					{
						IChannelProvider provider = Activator.CreateInstance(type) as IChannelProvider;
						if (provider != null)
						{
							_ChannelProviderMap[name] = provider;
						}
					}
				}
			}

			if (_ChannelProviderMap.ContainsKey(name))
			{
				return _ChannelProviderMap[name];
			}

			return null;
        }

        public static IChannel GetChannel(OperationContext context, NamedProperties connectionProperties, IUIPApplication uipApplication, out DiagnosticInfo diagnosticInfo)
        {
            // Set first so the out parameter has a value when CONNECTION_TYPE is missing or no
            // provider is found.
            diagnosticInfo = null;

            if (connectionProperties.ContainsKey("CONNECTION_TYPE"))
            {
                string channelName = connectionProperties["CONNECTION_TYPE"];
                IChannelProvider provider = GetChannelProvider(channelName, uipApplication);
                if (provider != null)
                {
                    return provider.GetOrCreateChannel(context, connectionProperties, uipApplication, out diagnosticInfo);
                }
            }
            return null;
        }

		/// <summary>
		/// Creates an instance of the connector for the channel named in the connection properties
		/// </summary>
        public static IDataSourceConnector GetDeviceConnector(NamedProperties connectionProperties, IUIPApplication uipApplication)
        {
			IDataSourceConnector connector = null;
			Guard.CollectionNotNullOrEmpty(connectionProperties, "connectionProperties");
			string channelName = connectionProperties.GetValueAsString("CONNECTION_TYPE");
			
			ChannelDefinition definition = uipApplication.DeviceRegistry.Configuration.GetChannelDefinition(channelName);			
			if (definition != null)
			{
				Type type = TypeLoader.LoadType(definition.DeviceConnectorType);
				// The connector type must have a constructor that takes the application as its
				// only argument.
				connector = Activator.CreateInstance(type, new object[] { uipApplication }) as IDataSourceConnector;
				return connector;
			}

			return connector;
        }
	}
}
