using System;

using System.Xml.Serialization;

using UIP.Core;
using UIP.Client;
using UIP.Common;
using UIP.DeviceUI;
using UIP.Configuration;
using UIP.Localization;
using UIP.Network;
using UIP.UI;

namespace UIP.Common
{
    /// <summary>
    /// An executable unit bound to a device and defined in configuration.
    /// </summary>
    public interface IOperation : System.IDisposable
    {
        /// <summary>
        /// Executes this instance.
        /// </summary>
        bool Execute();

        /// <summary>
        /// Gets ot sets the Name.
        /// </summary>
        /// <value>
        /// The Name.
        /// </value>
        string Name
        {
            get;set;
        }
     
        /// <summary>
        /// Gets ot sets the OperationDefinition.
        /// </summary>
        /// <value>
        /// The OperationDefinition.
        /// </value>
        OperationDefinition OperationDefinition
        {
            get;set;
        }

        /// <summary>
        /// Gets ot sets the Device.
        /// </summary>
        /// <value>
        /// The Device.
        /// </value>
        UIP.Network.IDevice Device
        {
            get;set;
        }

        /// <summary>
        /// Read-only, so the implementation supplies the provider.
        /// </summary>
        IResourceProvider ResourceProvider { get; }
        /// <summary>
        /// The control this operation is attached to.
        /// </summary>
        ControlDefinition ControlDefinition { get; set; }
    }
}
