using System;
using UIP.Common;
using UIP.Client;
using UIP.DeviceUI;
using UIP.UI;
using UIP.Localization;
using UIP.Network;
using UIP.Configuration;

namespace UIP.Core
{
    /// <summary>
    /// Root object that ties together the container, device, data source, package and resources.
    /// </summary>
    public interface IUIPApplication:System.IDisposable
	{
		/// <summary>
		/// Gets or sets the container.
		/// </summary>
		/// <value>The container.</value>
		IUIPContainer Container { get; set; }

		/// <summary>
		/// The device this application instance is built for.
		/// </summary>
		IDevice Device { get; set; }

		IDataSource DataSource { get; set; }

		/// <summary>
		/// Gets or sets the package.
		/// </summary>
		/// <value>The package.</value>
		IUIPPackage Package { get; set; }

		IResourceProvider ResourceProvider { get; set; }

		/// <summary>
		/// Gets or sets the device registry.
		/// </summary>
		/// <value>The device registry.</value>
		DeviceRegistry DeviceRegistry {get;}

		/// <summary>
		/// Builds the device.
		/// </summary>
		bool BuildDevice ();
	}
}
