using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.IO;
using System.IO.Packaging;
using System.Resources;
using Fdi.Dtm;
using Fdi.Dtm.Facilities;
using Fdi.Dtm.Ui;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using Fdi.DeviceAccess;
using Fdi.Frame;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using UIP.FDI;
using UIP.Common;
using UIP.Core;
using UIP.UI;
using UIP.VT5.ViewModels;
using UIP.VT5.Common;
using UIP.Network;
using System.Globalization;
using UIP.Controls;
using UIP.Configuration;
using System.Xml.XPath;
using System.Data;
using System.Windows.Media;
using System.Diagnostics.Eventing;

namespace UIP.VT5.Views
{
    /// <summary>
    /// FDI UI Control
    /// </summary>
    [UIPActivationClassAttribute]
    public partial class FDIUIControl : UserControl, IDtmUiFunction, IWidgetLauncher, IDisposable
    {
        #region Private Variables

        private RegionInfo _RegionInfo = null;
        private CultureInfo _CultureInfo = null;
        private IFrame _Frame = null;
        private CloseMeRequestHandler _CloseMeRequestCallback = null;
        private Fdi.Dtm.Ui.Context _Context = null;
        private RegionInfo _CurrentCountry = null;
        private CultureInfo _CurrentCulture = null;
        private IDeviceAccess _DeviceAccess = null;

        private AsyncResult<bool> _CloseAsyncResult;
        private ProgressCallback _ClosePogressCallback;
        private ApplicationViewModel _ApplicationViewModel = null;
        private WidgetCollection _WidgetCollection = null;
        private IWidget _ActiveWidget = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the system GUI label.
        /// </summary>
        /// <value>
        /// The system GUI label.
        /// </value>
        public string SystemGuiLabel { get; set; }

        /// <summary>
        /// Gets or sets the trace level.
        /// </summary>
        /// <value>
        /// The trace level.
        /// </value>
        public TraceEventTypes TraceLevel { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public IDevice Device { get; set; }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        public IUIPContainer Container { get; set; }

        /// <summary>
        /// Gets or sets the custom actions.
        /// </summary>
        /// <value>
        /// The custom actions.
        /// </value>
        public Fdi.Dtm.Ui.IApplicationSpecificActions CustomActions { get; internal set; }

        /// <summary>
        /// Gets or sets the standard actions.
        /// </summary>
        /// <value>
        /// The standard actions.
        /// </value>
        public IStandardActions StandardActions { get; internal set; }

        #endregion

        #region Constructor

        public FDIUIControl()
        {
            InitializeComponent();
            _WidgetCollection = new WidgetCollection();
        }

        #endregion

        #region IDtmUiFunction Implementation

        private int _PendingCalls = -1;
        private string _Title = string.Empty;

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="deviceAccess">The device access interface.</param>
        /// <param name="frame">The frame.</param>
        /// <param name="closeRequestCallback">The close request callback.</param>
        /// <param name="context">The context.</param>
        /// <param name="regionInfo">The region information.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <exception cref="ArgumentNullException">Occurs if <paramref name="deviceAccess"/> or <paramref name="frame"/> is <code>null</code></exception>
        /// <exception cref="InvalidOperationException">Occurs if Init is called more than once, or if the data source or device cannot be set up.</exception>
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeRequestCallback, Context context, RegionInfo regionInfo, CultureInfo cultureInfo)
        {
            if (deviceAccess == null)
            {
                throw new ArgumentNullException("deviceAccess");
            }
            if (frame == null)
            {
                throw new ArgumentNullException("frame");
            }
            if (_Frame != null)
            {
                throw new InvalidOperationException("Init called more than once.");
            }

            // Setup Log Infra
            LogInit();

            // Init Vars
            _Frame = frame;
            // A count of 0 lets BeginClose finish at once. It stays -1 until Init runs, so a close
            // requested before Init never completes.
            _PendingCalls = 0;
            _RegionInfo = regionInfo;
            _CultureInfo = cultureInfo;
            _DeviceAccess = deviceAccess;
            _WidgetCollection = new WidgetCollection();
            _CloseMeRequestCallback = closeRequestCallback;
            // The close callback is also shared through a static field, so a second instance
            // overwrites the first one's callback.
            Common.Helper._CloseMeRequestCallback = closeRequestCallback;

            // Data and GUI setup run on the control's own dispatcher thread, because Init may be
            // called from a non-UI thread and the GUI steps touch WPF elements.
            Dispatcher.Invoke((Action)(() =>
            {
                // Initialize Data
                Initialize();
                if (Device == null || Container == null)
                {
                    throw new InvalidOperationException("Device initialization failed.");
                }

                // Initialize User Interface
                InitializeGUI();
            }));
        }

        /// <summary>
        /// Logs the init.
        /// </summary>
        public void LogInit()
        {
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget fileTarget = new FileTarget();
            config.AddTarget("file", fileTarget);

            // Logs go to Application.log. Past 256000 bytes the file rolls into numbered archives
            // with five-digit indexes, and at most 20 archives are kept.
            fileTarget.FileName = FDIApplication.GetAbsoultePath(@"\Logs") + @"\Application.log";
            fileTarget.ArchiveFileName = FDIApplication.GetAbsoultePath(@"\Logs") + @"\Application.{#####}.log";
            fileTarget.ArchiveAboveSize = 256000;
            fileTarget.MaxArchiveFiles = 20;
            fileTarget.ArchiveNumbering = ArchiveNumberingMode.Rolling;
            fileTarget.ConcurrentWrites = true;
            fileTarget.Layout = "${longdate} ${level} ${message}";

            AsyncTargetWrapper asyncTarget = new AsyncTargetWrapper(fileTarget);
            // Both targets are registered under the same name "file". Only the async wrapper is
            // used by the rule, so the file target is written only through it.
            config.AddTarget("file", asyncTarget);

            LoggingRule rule = new LoggingRule("*", NLog.LogLevel.Debug, asyncTarget);
            config.LoggingRules.Add(rule);
            // Setting LogManager.Configuration replaces the process-wide NLog configuration, not
            // just this control's logging.
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            try
            {
                string path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                if (path.Contains("file:\\"))
                {
                    path = path.Replace("file:\\", string.Empty);
                }

                // Get Assembly Name, Version and Guid
                string[] aInfo = Assembly.GetExecutingAssembly().FullName.Split(',');
                // Identity fields are set to -1 here. The actual device is identified later by
                // BuildDevice.
                FDIDeviceIdentity deviceIdentity = new FDIDeviceIdentity() { DeviceTypeCode = -1, VendorCode = -1, DeviceType = "HART", SoftwareRevision = -1 };
                // Relies on the FullName layout "Name, Version=x, Culture=y, PublicKeyToken=z":
                // index 1 gives the version and index 3 gives the token.
                AssemblyPackageInformation assemblyInformation = new AssemblyPackageInformation(aInfo[0], aInfo[1].Split('=')[1], aInfo[3].Split('=')[1], path);

                _ApplicationViewModel = new ApplicationViewModel(_DeviceAccess, _Frame, deviceIdentity, assemblyInformation, UIP.Common.Constants.ENGLISH);

                //Initialize FDI Application Services
                _ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<IFDIApplication>(_ApplicationViewModel);
                _ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<IDeviceAccess>(_DeviceAccess);
                _ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<Fdi.Frame.IFrame>(_Frame);

                //Load Application Resources
                _ApplicationViewModel.LoadResourceFile();

                //Initialize Data Sources
                _ApplicationViewModel.Channel = new FDIChannelMaster(_DeviceAccess, true);

                // When either setup step fails, Device and Container stay unset. Init then
                // reports the failure and InitializeGUI is not run.
                if (!_ApplicationViewModel.InitializeDataSource())
                {
                    Log.Error("InitializeDataSource Failed. Exit Application!");
                    return;
                }

                //Initialize Device based on Device ID
                if (!_ApplicationViewModel.BuildDevice())
                {
                    Log.Error("BuildDevice Failed. Exit Application!");
                    return;
                }
                Device = _ApplicationViewModel.Device;
                Container = _ApplicationViewModel.Container;
            }
            catch (Exception ex)
            {
                Log.Error("Initialize:: " + ex.Message);
            }
        }

        /// <summary>
        /// Generates the GUI.
        /// </summary>
        public void InitializeGUI()
        {
            try
            {

                //Read All Features
                _ApplicationViewModel.ReadFeatures();


                // The control factory must be set before any widget is launched, since Launch
                // creates widgets through it.
                _ApplicationViewModel.Device.ControlFactory = new FDIControlFactory();

                //Load Control Dictionary
                Stream sControlDictionary = _ApplicationViewModel.Package.GetFileStream("ControlDictionary.xaml");
                // Without the control dictionary the tab headers are never set and no tab is
                // selected, so no widget is launched.
                if (sControlDictionary != null)
                {
                    Resources.MergedDictionaries.Add((ResourceDictionary)System.Windows.Markup.XamlReader.Load(XmlReader.Create(sControlDictionary)));
                }
                else
                {
                    return;
                }

                //Initialize Container Project
                Container = _ApplicationViewModel.Container;

                //Initialize Resource Element to Load Resources
                FDIControlFactory.ResourceElement = this;

                // Runs before the tab selection below, so the headers are already localized when
                // the first tab is shown.
                this.tabConfigurations.Header = this.Device.ResourceProvider.GetString("res_Configurations");
                this.tabCompressibilityFactor.Header = this.Device.ResourceProvider.GetString("res_CompFact");

                //initialize tabs 
                tabParent.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                Log.Error("InitializeGUI:: " + ex.Message);
            }
        }

        #region Close Related Methods

        /// <summary>
        /// Begins closing the control.
        /// </summary>
        /// <param name="progressCallback">The progress callback.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns>The AsyncResult</returns>
        /// <exception cref="InvalidOperationException">Occurs if BeginClose is called more than once.</exception>
        public IAsyncResult BeginClose(ProgressCallback progressCallback, AsyncCallback callback, object asyncState)
        {
            // Only one close per instance is allowed, because the async result is kept to match
            // the later EndClose call.
            if (_CloseAsyncResult != null)
            {
                throw new InvalidOperationException("BeginClose called more than once.");
            }
            _ClosePogressCallback = progressCallback;

            AsyncResult<bool> result = _CloseAsyncResult = new AsyncResult<bool>(callback, asyncState);

            // Handle the case where the operation can be completed 
            // synchronously; but do it on a deferred operation as the
            // FDI Client expects the async result to be completed 
            // on a seperate thread
            if (_PendingCalls == 0)
            {
                Dispatcher.BeginInvoke((Action)(Close));
            }
            return result;
        }

        private delegate void CloseDel(ProgressCallback progress);

        /// <summary>
        /// Close the form.
        /// </summary>
        private void Close()
        {
            try
            {
                CloseCompleted(null);
            }
            catch (Exception ex)
            {
                Log.Error("Exception occured while closing " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the connection that is open. Indicates we are ready to close
        /// </summary>
        private void CloseCompleted(Exception exception)
        {
            // A null exception means success. EndClose disposes the control only in that case.
            if (exception == null)
            {
                _CloseAsyncResult.ReportCompletion(true);
            }
            else
            {
                _CloseAsyncResult.ReportFailure(exception);
            }
        }

        private static void UpdateProgress(ProgressCallback progressCallback, int percentage)
        {
            if (progressCallback != null)
            {
                progressCallback(new Fdi.ProgressInfo(percentage));
            }
        }

        /// <summary>
        /// Ends the close.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        /// <exception cref="ArgumentNullException">Occurs if <paramref name="asyncResult"/> is <code>null</code>.</exception>
        /// <exception cref="ArgumentException">Occurs if <paramref name="asyncResult"/> never returned by BeginClose call.</exception>
        public void EndClose(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }
            // Only the object returned by BeginClose is accepted, which ties each EndClose call to
            // that single close.
            if (asyncResult != _CloseAsyncResult)
            {
                throw new ArgumentException("AsyncResult from earlier BeginClose call expected.");
            }

            if (_CloseAsyncResult.Result == true)
            {
                //release resources
                Dispose();
            }
        }

        #endregion

        #endregion

        #region IWidgetLauncher Implementation

        /// <summary>
        /// Shows the named widget in contentHolder and reuses a cached instance by definition name.
        /// </summary>
        public void Launch(string widgetName, ContentControl contentHolder)
        {
            UIPWidget widget = null;

            //Get Widget Definition
            WidgetDefinition widgetDefinition = Device.DeviceConfiguration.GetWidgetDefinition(widgetName);
            if (widgetDefinition == null)
            {
                return;
            }

            // A cached widget gets its handlers attached again on every launch, so repeated
            // launches add duplicate subscriptions.
            if (_WidgetCollection != null && _WidgetCollection.Contains(widgetDefinition.Name))
            {
                widget = _WidgetCollection[widgetDefinition.Name] as UIPWidget;
            }
            else
            {
                widget = Device.ControlFactory.CreateWidget(Container, Device, null, widgetDefinition) as UIPWidget;
                // A widget the factory could not create is not cached. One it created is named
                // after its definition (WidgetControl.Initialize), the collection's key.
                if (widget != null)
                {
                    _WidgetCollection.Add(widget);
                }
            }

            // Unable to open widget
            if (widget == null)
            {
                return;
            }

            //Display Label and Message
            lablCompFact.Content = this.Device.ResourceProvider.GetString(widgetDefinition.Label);

            //Widget visualization
            widget.WidgetName = widgetName;
            widget.WidgetDefinition = widgetDefinition;
            contentHolder.Content = widget;

            _ActiveWidget = widget;
            (_ActiveWidget as UIPWidget).UpdateMessage += OnUpdateMessage;
            (_ActiveWidget as UIPWidget).SendToDevice += OnFdiSendToDevice;
        }

        public void Remove(string widgetName)
        {
        }

        public void RemoveAll()
        {
        }

        /// <summary>
        /// Only "ConfigParametersWidget" is handled. Any other name does nothing.
        /// </summary>
        public void Launch(string widgetName)
        {
            if (widgetName.Equals("ConfigParametersWidget"))
            {
                this.tabConfigurations.Header = this.Device.ResourceProvider.GetString("res_Configurations");
                //Get Widget Definition
                WidgetDefinition widgetDefinition = Device.DeviceConfiguration.GetWidgetDefinition(widgetName);
                if (widgetDefinition == null)
                {
                    return;
                }

                UIPWidget widget = null;
                if (_WidgetCollection != null && _WidgetCollection.Contains(widgetDefinition.Name))
                {
                    widget = _WidgetCollection[widgetDefinition.Name] as UIPWidget;
                }
                else
                {
                    widget = Device.ControlFactory.CreateWidget(Container, Device, null, widgetDefinition) as UIPWidget;
                    // A widget the factory could not create is not cached.
                    if (widget != null)
                    {
                        _WidgetCollection.Add(widget);
                    }
                }

                // Unable to open widget
                if (widget == null)
                {
                    return;
                }

                //Widget visualization
                widget.WidgetName = widgetName;
                widget.WidgetDefinition = widgetDefinition;
                // Loading the configuration widget drives the compressibility factor tab through
                // OnLoadWidget.
                widget.LoadWidget -= OnLoadWidget;
                widget.LoadWidget += OnLoadWidget;

                cntConfigurations.Content = widget;

                // This replaces the active widget, and Dispose unhooks events only from the widget
                // that is active at the time.
                _ActiveWidget = widget;
                (_ActiveWidget as UIPWidget).UpdateMessage -= OnUpdateMessage;
                (_ActiveWidget as UIPWidget).UpdateMessage += OnUpdateMessage;

            }
        }

        /// <summary>
        /// Disable the configurations and compfactor tabs
        /// if the value false, otherwise enable the tabs
        /// </summary>
        /// <param name="value"></param>
        void OnFdiSendToDevice(bool value)
        {
            // Both tabs are blocked while the widget reports false, which keeps a tab switch from
            // starting during a device write.
            this.tabCompressibilityFactor.IsEnabled = value;
            this.tabConfigurations.IsEnabled = value;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the message of the active widget.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageType">The message type.</param>
        public void OnUpdateMessage(string message, UIP.VT5.Common.MessageType messageType)
        {
            switch (messageType)
            {
                // Warning uses the same red as Error. Any other message type leaves the text
                // unchanged.
                case MessageType.Info:
                    txtMessage.Text = message;
                    txtMessage.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                case MessageType.Error:
                    txtMessage.Text = message;
                    txtMessage.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                case MessageType.Warning:
                    txtMessage.Text = message;
                    txtMessage.Foreground = new SolidColorBrush(Colors.Red);
                    break;
            }

        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Called when [tabItem selected changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnTabItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                TabItem tab = e.AddedItems[0] as TabItem;

                // SelectionChanged bubbles up from child selectors too, so only a TabItem that is
                // actually selected is acted on.
                if (tab == null || tab.IsSelected == false)
                {
                    return;
                }

                // Only the configurations tab launches a widget here. The compressibility factor
                // page is filled through OnLoadWidget.
                if (tab.Name == "tabConfigurations")
                {
                    Launch("ConfigParametersWidget");
                }
            }
        }

        /// <summary>
        /// Called when [close click].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            // Asks the frame to close. The actual close then goes through BeginClose and EndClose.
            _CloseMeRequestCallback();
        }

        /// <summary>
        /// Called when [load widget].
        /// </summary>
        /// <param name="widgetName">Name of the widget.</param>
        private void OnLoadWidget(string widgetName)
        {
            //Load COMs widget
            if (String.IsNullOrEmpty(widgetName))
            {
                Log.Error("FDIUIControl::OnLoadWidget:Unable to load a widget, widget name is null or empty");
                // With no widget name the compressibility factor tab is disabled, so an empty page
                // cannot be opened.
                this.tabCompressibilityFactor.IsEnabled = false;
                return;
            }
            else
            {
                Launch(widgetName, this.cntComFact);
                this.tabCompressibilityFactor.IsEnabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool isDisposable)
        {
            // Events are unhooked before the widget is disposed, so no callbacks reach this
            // control afterwards.
            if (isDisposable)
            {
                //Deregister Events
                if (_ActiveWidget != null)
                {
                    (_ActiveWidget as UIPWidget).UpdateMessage -= OnUpdateMessage;
                    (_ActiveWidget as UIPWidget).SendToDevice -= OnFdiSendToDevice;
                    (_ActiveWidget as UIPWidget).LoadWidget -= OnLoadWidget;
                }

                // Every launched widget, the active one among them, is closed and disposed before
                // the application: a widget takes its controller and controls off the device, which
                // the application's dispose then disposes.
                if (_WidgetCollection != null)
                {
                    _WidgetCollection.Dispose();
                    _WidgetCollection = null;
                }

                //Release Active Widget
                if (_ActiveWidget != null)
                {
                    _ActiveWidget.Dispose();
                    _ActiveWidget = null;
                }

                //Release UIP Resources
                if (_ApplicationViewModel != null)
                {
                    _ApplicationViewModel.Dispose();
                    _ApplicationViewModel = null;
                }

                //Release Application Resources
                if (_CloseMeRequestCallback != null)
                {
                    _CloseMeRequestCallback = null;
                }

                if (_CloseAsyncResult != null)
                {
                    _CloseAsyncResult = null;
                }

                if (_Frame != null)
                {
                    _Frame = null;
                }

                if (_DeviceAccess != null)
                {
                    _DeviceAccess = null;
                }
            }
        }
    }
}
