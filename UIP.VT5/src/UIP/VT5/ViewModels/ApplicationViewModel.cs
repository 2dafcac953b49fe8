/*
 * Sets up an FDI application for one HART device: it creates the data source, builds the device
 * object, checks that the device answers and reads its features. InitializeDataSource finds the
 * device definition and points a new FDIDataSource at the definition's configuration files and at
 * Channel. It then fills in the device identity and registers the source in the container.
 * BuildDevice uses the definition stored by InitializeDataSource to load the client device type by
 * reflection, resolve it through the container as IDevice and initialize it. CheckDeviceValidity
 * reads the Tag item to confirm contact, and _DeviceIdentity collects the vendor data and the tag.
 */
using System;
using Fdi.DeviceAccess;
using Fdi.Frame;
using UIP.Core;
using UIP.FDI;
using UIP.Util;
using UIP.Common;
using UIP.Network;
using UIP.Configuration;

namespace UIP.VT5.ViewModels
{
    /// <summary>
    /// Implementation of the IUIPApplication Interface
    /// </summary>
    /// 
    class ApplicationViewModel : FDIApplication
    {
        /// <summary>
        /// Gets the channel for Widget support
        /// </summary>
        public FDIChannelMaster Channel { get; set; }

        /// <summary>
        /// Identity passed in by the host; InitializeDataSource adds vendor code, vendor name and
        /// port to it, and CheckDeviceValidity adds the tag.
        /// </summary>
        private FDIDeviceIdentity _DeviceIdentity;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceaccess">IDeviceAccess</param>
        /// <param name="frame">IFrame</param>
        /// <param name="deviceIdentity">FDIDeviceIdentity</param>
        /// <param name="assemblyPackageInformation">AssemblyPackageInformation</param>
        /// <param name="langId">Language ID</param>
        public ApplicationViewModel(IDeviceAccess deviceaccess, IFrame frame, FDIDeviceIdentity deviceIdentity, AssemblyPackageInformation assemblyPackageInformation, int langId)
            : base(deviceaccess, frame, assemblyPackageInformation, langId)
        {
            _DeviceIdentity = deviceIdentity;
            Log.Debug("Application Initialized");
        }

        /// <summary>
        /// Initialize the data source object
        /// </summary>
        public override bool InitializeDataSource()
        {
            Log.Debug("Enter Application.InitializeDataSource");
            try
            {

                // Without an identity nothing is built and the method returns false at once.
                if (_DeviceIdentity == null)
                {
                    Log.Debug("_Identity null, Exit Application.InitializeDataSource");
                    return false;
                }

                Log.Debug("Application.InitializeDataSource: Verifying Device Type");
                UIP.Common.NamedProperties _Properties = new UIP.Common.NamedProperties();
                // This connection type is also the key used below to pick the data source
                // definition out of the device definition.
                _Properties["CONNECTION_TYPE"] = "UIP.FDI.Hart";

                UIP.FDI.IFDIDataSource dataSource = new FDIDataSource(_Properties, this);

                if (dataSource == null)
                {
                    Log.Debug("dataSource is null, Exit Application.InitializeDataSource");
                    return false;
                }

                if (DeviceRegistry == null)
                {
                    Log.Debug("DeviceRegistry is null, Exit Application.InitializeDataSource ");
                    return false;
                }
                if (DeviceRegistry.Configuration == null)
                {
                    Log.Debug("DeviceRegistry.Configuration is null, Exit Application.InitializeDataSource ");
                    return false;
                }
                Log.Debug("Application.InitializeDataSource: Getting device definition");
                // If the registry has no definition for these arguments, the one registered in the
                // container is used instead.
                _DeviceDefinition = DeviceRegistry.Configuration.GetDeviceDefinition("31", "-1", "-1", "hart");

                if (_DeviceDefinition == null)
                {
                    _DeviceDefinition = Container.Resolve<DeviceDefinition>();
                }

                if (_DeviceDefinition == null)
                {
                    // The message logs the identity's type code and software revision, not the
                    // arguments used in the lookup.
                    Log.Debug(string.Format("Device definition not found in DeviceRegistry Configuration file, Device Type = {0}, SoftwareRevision = {1}", _DeviceIdentity.DeviceTypeCode.ToString(), _DeviceIdentity.SoftwareRevision.ToString()));
                    Log.Debug("Exit Application.InitializeDataSource");
                    return false;
                }

                UIP.Common.DataSourceDefinition _DataSourceDefinition = _DeviceDefinition.GetDataSource(_Properties["CONNECTION_TYPE"]);

                if (_DataSourceDefinition == null)
                {
                    Log.Debug("Data Source Definition null, Exit Application.InitializeDataSource");
                    return false;
                }

                Log.Debug("Application.InitializeDataSource: Initialzing DataSource with Device Definition object");

                // The source gets the definition first, then its two configuration paths resolved
                // to absolute package paths, then whatever Channel holds when this method runs.
                dataSource.Initialize(_DeviceDefinition);

                dataSource.ConfigurationPath = _Package.GetFileAbsoultePath(_DataSourceDefinition.ConfigurationPath);
                dataSource.DDConfigurationPath = _Package.GetFileAbsoultePath(_DeviceDefinition.ClientDeviceDefinition.DeviceConfigurationPath);

                Log.Debug("Application.InitializeDataSource: Initialzing DataSource with Channel object");

                dataSource.Initialize(Channel);

                // Convert.ToInt32 throws if the vendor code has no integer form; the catch then
                // returns false before DataSource is assigned or registered.
                _DeviceIdentity.VendorCode = Convert.ToInt32(_DeviceDefinition.VendorCode);
                _DeviceIdentity.VendorName = _DeviceDefinition.Vendor;
                _DeviceIdentity.Port = "PORT";

                dataSource.Identity = _DeviceIdentity;
                DataSource = dataSource;

                Log.Debug("Application.InitializeDataSource: Registering datasource to Container");
                // Registering the instance lets later container resolves get this same data
                // source.
                Container.RegisterInstance(DataSource);
            }
            catch (System.Exception ex)
            {
                // Any exception in the steps above is logged and reported as false; steps already
                // done are not undone.
                Log.Error("Exception Captured in Application.InitializeDataSource ", ex);
                return false;
            }
            Log.Debug("Exit Application.InitializeDataSource");
            return true;
        }

        /// <summary>
        /// Load the application's resource file
        /// </summary>
        public override void LoadResourceFile()
        {
            Log.Debug("Enter Application.LoadResourceFile");
            // For a language ID of 1033 this resolves AppData\Languages\1033\Application.lang
            // inside the package.
            string _AppResourceFile = _Package.GetFileAbsoultePath(string.Format("AppData\\Languages\\{0}\\Application.lang", _LanguageID));
            // A load failure is only logged; the method has no return value and ends normally.
            if (!_ResourceProvider.Load(_AppResourceFile))
            {
                Log.WriteErrorMessage(string.Format("Application::BuildDevice: Failed to load the resource file for the language ID {0}", _LanguageID));
            }

            Log.Debug("Exit Application.LoadResourceFile");
        }

        /// <summary>
        /// Build the Network Device and UI Device objects
        /// </summary>
        public override bool BuildDevice()
        {
            try
            {
                Log.Debug("Enter Application.BuildDevice");
                // _DeviceDefinition is assigned in InitializeDataSource; if it is still null, this
                // line throws and the catch returns false.
                string _DeviceType = _DeviceDefinition.UIDeviceDefinition.Type;
                string _DeviceUIConfigurationPath = _DeviceDefinition.UIDeviceDefinition.ConfigurationPath;

                string _ClientDeviceType = _DeviceDefinition.ClientDeviceDefinition.Type;
                string _ClientDeviceConfigurationPath = _DeviceDefinition.ClientDeviceDefinition.ConfigurationPath;

                System.Type _DeviceObjectType = null;
                System.Reflection.Assembly _Assembly = null;
                // Only the loaded type is used; the assembly output is ignored.
                TypeLoader.Load(_ClientDeviceType, out _DeviceObjectType, out _Assembly);

                if (_DeviceObjectType == null)
                {
                    Log.WriteErrorMessage(string.Format("Application::BuildDevice: Failed to get the object type for {0}", _ClientDeviceType));
                    return false;
                }

                // The definition is registered and IDevice is mapped to the loaded type before the
                // container is asked for an IDevice.
                Container.RegisterInstance(_DeviceDefinition);
                Container.RegisterTypeWithLifetimeManager(typeof(IDevice), _DeviceObjectType);

                _Device = Container.Resolve<IDevice>();

                // If the container returns no device, nothing is initialized or registered, yet
                // the method still returns true.
                if (_Device != null)
                {
                    _Device.DeviceConfigurationPath = Package.GetFileAbsoultePath(_DeviceUIConfigurationPath);
                    _Device.FDADeviceConfigurationPath = Package.GetFileAbsoultePath(_ClientDeviceConfigurationPath);
                    // The control factory, a WPF one, is set by FDIUIControl.InitializeGUI before any
                    // widget is launched; Initialize needs none.

                    _Device.Initialize();
                    // The device is also registered under the definition's name, after Initialize
                    // has run.
                    Container.RegisterInstance(_DeviceDefinition.Name, _Device);
                }
            }
            catch (System.Exception ex)
            {
                Log.Error("Exception Captured in OnStartup ", ex);
                return false;
            }

            Log.Debug("Exit Application.BuildDevice");

            return true;
        }

        /// <summary>
        /// Check for a valid device connection
        /// </summary>
        /// <returns></returns>
        public override bool CheckDeviceValidity()
        {
            Log.Debug("Enter Application.CheckDeviceValidity");
            try
            {
                Data.Item tagItem = new Data.Item("Tag");
                Data.ItemValueResult tagItemResult = null;
                DiagnosticInfo diagnosticInfo = null;

                FDAStatusCode statusCode;
                statusCode = Device.Read(new OperationContext(), tagItem, out tagItemResult, out diagnosticInfo);

                // The device counts as present only when the status is good and the read gave a
                // non-null value; that value's text becomes the identity's tag.
                if (statusCode != null && FDAStatusCode.IsGood(statusCode) && tagItemResult != null && tagItemResult.Value != null) // check whether the device is present or not
                {
                    _DeviceIdentity.DeviceTag = tagItemResult.Value.ToString();

                }
                else
                {
                    // On failure the user is shown a message box and the method returns false;
                    // an exception is logged and also returns false.
                    Frame.FrameUi.ShowMessageBox(_ResourceProvider.GetString("res_FailedToConnect"), Device.ResourceProvider.GetString("res_VT5UIP"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    Log.Error("Failed to connect to the device!");
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error("Exception captured in Application.CheckDeviceValidity ", ex);
                return false;
            }

            Log.Debug("Exit Application.CheckDeviceValidity");
            return true;
        }

        public override void ReadFeatures()
        {
            Log.Debug("Enter Application.ReadFeatures");
            ((FDIDevice)_Device).ReadFeatures();
            Log.Debug("Exit Application.ReadFeatures");
        }

        /// <summary>
        /// Dispose the class
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void Dispose(bool disposable)
        {
            if (disposable)
            {
                // The channel is disposed and cleared only on the disposing path; the identity
                // reference is only dropped, not disposed.
                if (Channel != null)
                {
                    Channel.Dispose();
                    Channel = null;
                }
                if (_DeviceIdentity != null)
                {
                    _DeviceIdentity = null;
                }
            }
            // The base class is disposed last, after this class's own resources.
            base.Dispose(disposable);
        }
    }
}
