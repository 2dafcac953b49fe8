using System;
using Fdi.DeviceAccess;
using Fdi.Frame;
using Fdi.StandIn;
using UIP.Common;
using UIP.Configuration;
using UIP.Core;
using UIP.FDI;
using UIP.Network;
using UIP.UI;
using UIP.VT5.ViewModels;

namespace UIP.Tests.VT5
{
    /// <summary>
    /// The VT5 UIP started as FDIUIControl.Initialize starts it (FDIUIControl itself is WPF), with
    /// the package files UIP.VT5 ships (copied into the test output) and the stand-in device and
    /// frame. OpenWidget stands in for the control factory and UIPWidget.Initialize, without WPF:
    /// a widget's controller with an item for every control's dataItem and a plain control under
    /// every control name, so the operations find their cells and the SendToDevice button.
    /// The frame is a plain IFrame without a FrameUi: the stand-in frame's message box types are
    /// WPF's.
    /// </summary>
    internal sealed class Vt5App : IDisposable
    {
        public readonly StandInDeviceAccess DeviceAccess = new StandInDeviceAccess();
        public readonly IFrame Frame = new PlainFrame();
        public readonly ApplicationViewModel Application;

        /// <param name="hostAccess">What the host hands the UIP over the stand-in device; the
        /// stand-in itself when null.</param>
        public Vt5App(string packageFolder = null, Func<StandInDeviceAccess, IDeviceAccess> hostAccess = null)
        {
            IDeviceAccess deviceAccess = hostAccess == null ? DeviceAccess : hostAccess(DeviceAccess);
            AssemblyPackageInformation package = new AssemblyPackageInformation("UIP.VT5", "1.0.0.0", "null", packageFolder ?? AppContext.BaseDirectory);
            FDIDeviceIdentity identity = new FDIDeviceIdentity() { DeviceTypeCode = -1, VendorCode = -1, DeviceType = "HART", SoftwareRevision = -1 };
            Application = new ApplicationViewModel(deviceAccess, Frame, identity, package, 1033);
            Application.Container.RegisterInstanceWithLifetimeManager<IFDIApplication>(Application);
            Application.Container.RegisterInstanceWithLifetimeManager<IDeviceAccess>(deviceAccess);
            Application.Container.RegisterInstanceWithLifetimeManager<IFrame>(Frame);
            Application.LoadResourceFile();
            Application.Channel = new FDIChannelMaster(deviceAccess, true);
        }

        public IDevice Device
        {
            get { return Application.Device; }
        }

        /// <summary>
        /// InitializeDataSource, then BuildDevice, as Initialize runs them.
        /// </summary>
        public bool Start()
        {
            return Application.InitializeDataSource() && Application.BuildDevice();
        }

        public WidgetController OpenWidget(string name)
        {
            WidgetDefinition definition = Device.DeviceConfiguration.GetWidgetDefinition(name);
            WidgetController controller = new WidgetController(Device, Application.Container);
            controller.Definition = definition;
            AddControls(controller, definition);
            Device.AddWidget(controller);
            controller.Initialize();
            return controller;
        }

        private static void AddControls(WidgetController controller, ConfigurationElement parent)
        {
            foreach (ConfigurationElement child in parent.Children)
            {
                ControlDefinition definition = child as ControlDefinition;
                if (definition != null)
                {
                    controller.GetOrCreateBindableDataItem(definition.DataItem);
                    controller.AddControl(new PlainControl() { Definition = definition, Controller = controller, Device = controller.Device, Enabled = definition.Enabled });
                    AddControls(controller, definition);
                }
            }
        }

        public void Dispose()
        {
            Application.Dispose();
        }

        internal sealed class PlainFrame : IFrame
        {
            public IFrameUi FrameUi
            {
                get { return null; }
            }
        }

        /// <summary>
        /// A control without a window: it keeps what the operations set on it.
        /// </summary>
        internal sealed class PlainControl : IControl
        {
            public ControlDefinition Definition { get; set; }

            public IWidgetController Controller { get; set; }

            public IDevice Device { get; set; }

            public bool Enabled { get; set; }

            public bool Visible { get; set; }

            public void Initialize()
            {
            }

            public void Close()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
