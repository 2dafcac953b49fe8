using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using Fdi.DeviceAccess;
using Fdi.Dtm;
using Fdi.Dtm.Facilities;
using Fdi.Dtm.Ui;
using Fdi.Frame;
using uFdiUIP.Core;
using uFdiUIP.Core.Log;
using uFdiUIP.HART;
using uFdiUIP.Service;
using UIP.Localization;

namespace FSx4xx_MV_Calculations_UIP.Control
{
    /// <summary>
    /// The class the FDI host starts. Init opens the HART data source over the host's device
    /// access, with the configuration and texts shipped beside this assembly
    /// (Config/HartCommandConfiguration.xml, Languages/&lt;LCID&gt;/MVCalculations.lang, else 1033),
    /// and shows MVCalculations over it. EndClose releases them.
    /// </summary>
    [UIPActivationClass]
    public class MVCalculationsUIP : UserControl, IDtmUiFunction
    {
        private HartDataSource _DataSource;
        private ResourceProvider _ResourceProvider;
        private Controller _Controller;
        private AsyncResult<bool> _CloseResult;

        public string SystemGuiLabel { get; set; }

        public TraceEventTypes TraceLevel { get; set; }

        public IApplicationSpecificActions CustomActions { get; private set; }

        public IStandardActions StandardActions { get; private set; }

        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequest, Context context, RegionInfo regionInfo, CultureInfo cultureInfo)
        {
            string folder = Path.GetDirectoryName(typeof(MVCalculationsUIP).Assembly.Location);
            ILogger logger = new Logger();

            // On the control's thread: the controller hands each callback back to the thread
            // that made the request, and the control makes them from here on.
            Dispatcher.Invoke((Action)(() =>
            {
                _DataSource = new HartDataSource(new HartCommunicationChannel(deviceAccess), new DPIContainer(), logger);
                if (!_DataSource.Initialize(Path.Combine(folder, "Config", "HartCommandConfiguration.xml")))
                {
                    logger.Error("MVCalculationsUIP::Init:Failed to initialize the HART data source");
                }

                _ResourceProvider = new ResourceProvider();
                if (!_ResourceProvider.Load(Path.Combine(folder, "Languages", cultureInfo.LCID.ToString(CultureInfo.InvariantCulture), "MVCalculations.lang")))
                {
                    _ResourceProvider.Load(Path.Combine(folder, "Languages", "1033", "MVCalculations.lang"));
                }

                Device device = new Device { ResourceProvider = _ResourceProvider };
                _Controller = new Controller(_DataSource, device);
                MVCalculations control = new MVCalculations { Definition = new MVCalculationsDefinition(), Device = device, Controller = _Controller };
                Content = control;
                control.Initialize();
            }));
        }

        public IAsyncResult BeginClose(ProgressCallback progressCallback, AsyncCallback callback, object asyncState)
        {
            _CloseResult = new AsyncResult<bool>(callback, asyncState);
            // Completed on a later turn of the dispatcher, not inside BeginClose.
            Dispatcher.BeginInvoke((Action)(() => _CloseResult.ReportCompletion(true)));
            return _CloseResult;
        }

        public void EndClose(IAsyncResult asyncResult)
        {
            if (asyncResult == null || asyncResult != _CloseResult)
            {
                throw new ArgumentException("AsyncResult from the BeginClose call expected.");
            }

            // The controller first: callbacks still to come then find no device and return.
            if (_Controller != null)
            {
                _Controller.Dispose();
                _Controller = null;
            }
            if (_DataSource != null)
            {
                _DataSource.Dispose();
                _DataSource = null;
            }
            if (_ResourceProvider != null)
            {
                _ResourceProvider.Dispose();
                _ResourceProvider = null;
            }
            Content = null;
        }
    }
}
