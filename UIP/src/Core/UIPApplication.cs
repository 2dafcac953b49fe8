/*
 * Base for an application that wires its core services together. The constructor builds the
 * container, package, resource provider and device registry, then registers each of them, and the
 * application itself, as instances in the container, so later lookups get these same objects.
 * Subclasses implement BuildDevice, and the device and data source are held in fields exposed
 * through settable properties. Disposing tears down the container and drops the references around
 * it.
 */
using System;
using UIP.Network;
using UIP.Common;
using UIP.UI;
using UIP.Localization;

namespace UIP.Core
{
    public abstract class UIPApplication : IUIPApplication, IDisposable
    {
        protected IDevice _Device;

        protected IDataSource _DataSource;

        protected IUIPPackage _Package;

        protected IResourceProvider _ResourceProvider;

        protected DeviceRegistry _DeviceRegistry;

        protected int _LanguageID = Constants.ENGLISH;

        public UIPApplication(AssemblyPackageInformation assemblyPackageInformation, int languageID = Constants.ENGLISH)
        {
            Container = new UIPContainer();
            _Package = new UIPPackage(assemblyPackageInformation);
            _LanguageID = languageID;
            _ResourceProvider = new ResourceProvider() { Package = _Package };
            _DeviceRegistry = new DeviceRegistry(_Package);
            Container.RegisterInstanceWithLifetimeManager<IUIPApplication>(this);
            Container.RegisterInstanceWithLifetimeManager<DeviceRegistry>(_DeviceRegistry);
            Container.RegisterInstanceWithLifetimeManager<IUIPContainer>(Container);
            Container.RegisterInstanceWithLifetimeManager<IUIPPackage>(_Package);
            Container.RegisterInstanceWithLifetimeManager<IResourceProvider>(_ResourceProvider);
        }

        public IDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }

        public IDataSource DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }



        public IUIPContainer Container
        {
            get;
            set;
        }

        public IUIPPackage Package
        {
            get { return _Package; }
            set { _Package = value; }
        }

        public IResourceProvider ResourceProvider
        {
            get { return _ResourceProvider; }
            set { _ResourceProvider = value; }
        }

        public DeviceRegistry DeviceRegistry
        {
            get { return _DeviceRegistry; }
            set { _DeviceRegistry = value; }
        }

        public abstract bool BuildDevice();
      
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposable)
        {
            // All clean-up sits inside the Container null check, so a second call finds it null
            // and does nothing. The package and resource provider references are kept.
            if (disposable)
            {
                if (Container != null)
                {
                    Container.Dispose();
                    Container = null;
                    _DeviceRegistry = null;
                    _Device = null;
                    _DataSource = null;
                }
            }
        }
    }
}
