using System;
using System.Linq;
using UIP.Core;
using UIP.Data;
using UIP.Common;
using UIP.UI;
using UIP.Localization;

namespace UIP.Network
{
    /// <summary>
    /// Device class support device communication class common for all devices.
    /// </summary>
    public class Device : UIPBase
    {
        #region Member variables
        /// <summary>
        /// Holds instance of IDataSource
        /// </summary>
        protected IDataSource _DataSource;

        /// <summary>
        ///  Path of device configuration file (e.g. fda_fx2_01.xml)
        /// </summary>
        protected string _FDADeviceConfigurationPath;

        /// <summary>
        /// FDA device configuration object.  Holds device configuration specefic data
        /// </summary>
        protected FDADeviceConfiguration _FDADeviceConfiguration;

        /// <summary>
        /// Device status
        /// </summary>
        protected int _DeviceStatus;

        /// <summary>
        /// Device communication status.
        /// </summary>
        protected int _DeviceCommunicationStatus;

        /// <summary>
        /// Resource provider for the device
        /// </summary>
        protected IResourceProvider _ResourceProvider;

        #endregion

        #region Private variables
        /// <summary>
        /// UIPContainer for resolving controls
        /// </summary>
        private IUIPContainer _UIPContainer;

        /// <summary>
        /// Hold reference to FDA UIP pakage
        /// </summary>
        private IUIPPackage _Pakage;

        /// <summary>
        /// Path where device resources are stored
        /// </summary>
        private string _ResourcePath = string.Empty;
        #endregion

        #region Public properties
        /// <summary>
        /// Package
        /// </summary>
        public IUIPPackage Pakage
        {
            get { return _Pakage; }
        }


        public IControlFactory ControlFactory { get; set; }


        /// <summary>
        /// DataSource configured for the device
        /// </summary>
        public IDataSource DataSource
        {
            get
            {
                return _DataSource;
            }
            set { }
        }

        /// <summary>
        /// Device identity
        /// </summary>
        public DeviceIdentity Identity
        {
            get
            {
                // Identity and DeviceID both go through DataSource. After Dispose sets _DataSource
                // to null, both throw NullReferenceException.
                return DataSource.Identity;
            }
        }

        /// <summary>
        /// Resource provider for the device
        /// </summary>
        public IResourceProvider ResourceProvider
        {
            get
            {
                return _ResourceProvider;
            }
            set
            {
                _ResourceProvider = value;
            }
        }

        /// <summary>
        /// Path where device resources are stored
        /// </summary>
        public string ResourcePath
        {
            get
            {
                return _ResourcePath;
            }
            set
            {
                _ResourcePath = value;
            }
        }

        /// <summary>
        /// Returns the device id
        /// </summary>
        public string DeviceID
        {
            get
            {
                return DataSource.Identity.DeviceID;
            }
        }

        /// <summary>
        /// Retruns the path to the device configuration XML file (e.g.fda_fx2_01.xml).
        /// </summary>
        public string FDADeviceConfigurationPath
        {
            get
            {
                return _FDADeviceConfigurationPath;
            }
            set
            {
                _FDADeviceConfigurationPath = value;
            }
        }

        /// <summary>
        /// Returns the device configuration object.
        /// </summary>
        public FDADeviceConfiguration FDADeviceConfiguration
        {
            get
            {
                return _FDADeviceConfiguration;
            }
            set
            {
                _FDADeviceConfiguration = value;
            }
        }

        /// <summary>
        /// Gets indicator that points to communication status with device
        /// </summary>
        public int DeviceCommunicationStatus
        {
            get
            {
                return _DeviceCommunicationStatus;
            }
            set
            {
                // The value is stored and the change notification raised on every set, even when
                // the status is unchanged, so bound views refresh each time.
                _DeviceCommunicationStatus = value;
                OnPropertyChanged("DeviceCommunicationStatus");
            }
        }

        /// <summary>
        /// Holds reference to UIP.UI's UIP UIP Container
        /// </summary>
        public IUIPContainer UIPContainer
        {
            get
            {
                return _UIPContainer;
            }
            set
            {
                _UIPContainer = value;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">UIP Container from UIP.UI form where protocol's files are contained</param>
        /// <param name="dataSource">Data source used to communicate with the device</param>
        public Device(IUIPContainer container, IDataSource dataSource)
        {
            _DataSource = dataSource;
            _UIPContainer = container;
            // The container must already hold an IResourceProvider and an IUIPPackage. A null
            // container throws here, after the data source and container fields are set but before
            // the provider and package are.
            _ResourceProvider = container.Resolve<IResourceProvider>();
            _Pakage = container.Resolve<IUIPPackage>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initiates a read operation of a single item on the sever.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemToRead">The item to read.</param>
        /// <param name="resultValue">Item value</param>
        /// <param name="diagnosticInfo">Diagnostic info</param>
        /// <returns>StatusCode</returns>
        public FDAStatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo)
        {
            // These arrays are replaced by the batch read's out values. They exist only because
            // out arguments must be assigned.
            ItemValueResult[] readResults = new ItemValueResult[1];
            DiagnosticInfo[] diagnosticInfos = new DiagnosticInfo[1];
            // These defaults reach the caller when the data source returns an empty result or
            // diagnostic array: the value is marked GenericBadInvalidValue and the diagnostic Bad,
            // rather than null.
            resultValue = new ItemValueResult(itemToRead.Name);
            resultValue.StatusCode = FDAStatusCode.GenericBadInvalidValue;
            diagnosticInfo = new DiagnosticInfo();
            diagnosticInfo.StatusCode = FDAStatusCode.Bad;

            // The single item is wrapped in a collection so the batch read path is reused. Only
            // the first result and the first diagnostic are kept.
            ItemCollection itemsToRead = new ItemCollection();
            itemsToRead.Add(itemToRead);

            FDAStatusCode status = Read(context, itemsToRead, out readResults, out diagnosticInfos);

            // The data source must return non-null arrays. Length is read on them directly.
            if (readResults.Length > 0)
                resultValue = readResults[0];
            if (diagnosticInfos.Length > 0)
                diagnosticInfo = diagnosticInfos[0];
            return status;
        }

        /// <summary>
        /// Internal method to read
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemCollection">The items to read.</param>
        /// <param name="results">The results.</param>
        /// <param name="di">The diagnostic info.</param>
        /// <returns>StatusCode</returns>
        private FDAStatusCode Read(OperationContext context, ItemCollection itemCollection, out ItemValueResult[] results, out DiagnosticInfo[] di)
        {
            return _DataSource.Read(context, itemCollection, out results, out di);
        }

       /// <summary>
        /// Full write 
       /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemToWrite">The items to write.</param>
        /// <param name="result">The results.</param>
        /// <param name="diagnosticInfo">The diagnostic.</param>
        /// <returns></returns>
        public FDAStatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo)
        {
            return _DataSource.Write(context, itemToWrite, out result, out diagnosticInfo);
        }

        /// <summary>
        /// Set FDADeviceConfigurationPath before calling this. A load failure is logged and
        /// swallowed. _FDADeviceConfiguration is assigned before Load runs, so it is never null
        /// after this call, even when loading failed.
        /// </summary>
        public virtual void InitializeDeviceConfiguration()
        {
            try
            {
                _FDADeviceConfiguration = new FDADeviceConfiguration();
                _FDADeviceConfiguration.Load(_FDADeviceConfigurationPath);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Failed to load FDA device configuration file{0}", _FDADeviceConfigurationPath), ex);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposable"></param>
        protected override void Dispose(bool disposable)
        {
            // Release order is resource provider, configuration, then data source. Configuration
            // and data source are set to null, so a repeated call skips them. _ResourceProvider is
            // left set, so a repeated call disposes it again.
            if (disposable)
            {
                if (_ResourceProvider != null)
                {
                    _ResourceProvider.Dispose();
                }
                if (_FDADeviceConfiguration != null)
                {
                    _FDADeviceConfiguration.Dispose();
                    _FDADeviceConfiguration = null;
                }
                if (_DataSource != null)
                {
                    _DataSource.Dispose();
                    _DataSource = null;
                }
            }
            GC.Collect();
        }
        #endregion
    }
}
