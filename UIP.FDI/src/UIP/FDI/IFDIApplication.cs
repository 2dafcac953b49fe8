using System;
using UIP.Common;
using UIP.Data;
using UIP.Core;
using UIP.Controls;
using UIP.Network;
using Fdi.Frame;
using Fdi.DeviceAccess;

namespace UIP.FDI
{
    /// <summary>
    /// Data source for a device reached through the integration host; it must be initialized with a
    /// channel before reads or writes.
    /// </summary>
    public interface IFDIDataSource : IDataSource, IDisposable
    {
        DDConfiguration DDConfiguration { get; set; }
        String ConfigurationPath { get; set; }
        String DDConfigurationPath { get; set; }
        void Initialize(IChannel channelMaster);
        /// <summary>
        /// Returns a status code and also fills both ref arrays, so callers should inspect the
        /// per-item results as well as the status.
        /// </summary>
        FDAStatusCode WriteRawData(OperationContext context, ItemValueCollection itemsToWrite, ref ItemResult[] results, ref DiagnosticInfo[] diagnosticInfos);
    }

    /// <summary>
    /// Application-level contract that ties the host frame, device access and device definition
    /// together.
    /// </summary>
    public interface IFDIApplication : IUIPApplication, IDisposable
    {
        IFrame Frame { get; set; }

        IDeviceAccess DeviceAccess { get; set; }

        DeviceDefinition DeviceDefinition { get; set; }

        void ReadFeatures();

        bool InitializeDataSource();

        bool CheckDeviceValidity();

        void LoadResourceFile();

    }

}
