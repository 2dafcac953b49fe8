using Fdi.DeviceAccess;
using Fdi.Frame;
using System;
using System.IO;
using System.Reflection;
using UIP.Common;
using UIP.Configuration;
using UIP.Core;
using UIP.Network;
using UIP.UI;
using UIP.Util;

namespace UIP.FDI
{
    /// <summary>
    /// Class FDIApplication
    /// </summary>
    public abstract class FDIApplication : UIPApplication, IFDIApplication
    {
        #region Member Variables

        protected DeviceDefinition _DeviceDefinition;
        private static string _Path;

        #endregion
        #region IFDIApplication member(s)

        /// <summary>
        /// Gets/Sets the initial frame being used by the FDI Application
        /// </summary>
        public IFrame Frame
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the implementation of <see cref="IDeviceAccess"/> for this <see cref="IFDIApplication"/> that this FDI
        /// package is linked to
        /// </summary>
        public IDeviceAccess DeviceAccess
        {
            get;
            set;
        }

        #endregion

        #region CTOR
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FDIApplication"/> class.
        /// </summary>
        /// <param name="assemblyPackageInformation">Assembly package information.</param>
        /// <param name="langID">The language identifier.</param>
        public FDIApplication(AssemblyPackageInformation assemblyPackageInformation, int langID)
            : base(assemblyPackageInformation, langID)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FDIApplication"/> class.
        /// </summary>
        /// <param name="deviceaccess">The <see cref="IDeviceAccess">Device Access</see>.</param>
        /// <param name="frame">The <see cref="IFrame">Frame</see>.</param>
        /// <param name="assemblyPackageInformation">The <see cref="AssemblyPackageInformation">Assembly Information</see>.</param>
        /// <param name="langID">The Language identfier</param>
        public FDIApplication(IDeviceAccess deviceaccess, IFrame frame, AssemblyPackageInformation assemblyPackageInformation, int langID)
            : base(assemblyPackageInformation, langID)
        {
            Frame = frame;
            DeviceAccess = deviceaccess;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the <b>Device Defintion</b>
        /// </summary>
        public DeviceDefinition DeviceDefinition
        {
            get
            {
                return _DeviceDefinition;
            }
            set
            {
                _DeviceDefinition = value;
            }
        }

        /// <summary>
        /// Gets the Path of the UIPPackage
        /// </summary>
        public static string Path
        {
            get
            {
                // Cached in a static field, so the folder is worked out once per process and
                // shared by every instance; an empty result is recomputed on the next access.
                if (string.IsNullOrEmpty(_Path))
                {
                    _Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    if (_Path.Contains(@"file:\"))
                    {
                        _Path = _Path.Replace(@"file:\", "");
                    }
                }
                return _Path;
            }
        }

        #endregion

        #region static member(s)

        public static string GetAbsoultePath(string relativePath)
        {
            Guard.StringNotNullOrEmpty(relativePath, "relativePath");
            // Leading backslashes are trimmed so the join adds exactly one separator: Path
            // "C:\Pkg" with "\res\a.xml" gives "C:\Pkg\res\a.xml".
            if (relativePath.StartsWith(@"\"))
            {
                relativePath = relativePath.TrimStart(new[] { '\\' });
            }
            return Path + @"\" + relativePath;
        }

        public static string GetCommonAppDataPath(string relativePath)
        {
            // Resolves against the same package folder as GetAbsoultePath, with the same
            // leading-backslash trimming.
            if (relativePath.StartsWith(@"\"))
            {
                relativePath = relativePath.TrimStart(new[] { '\\' });
            }
            return Path + @"\" + relativePath;
        }

        #endregion

        #region Overriden member(s)

        /// <summary>
        /// this frame is already initialise so no need to initialize. hence return false.
        /// </summary>
        /// <returns></returns>
        public override bool BuildDevice()
        {
            return false;
        }

        #endregion
        /// <summary>
        /// Reads Features from device
        /// </summary>
        public abstract void ReadFeatures();

        /// <summary>
        /// This method intialize the data source.
        /// </summary>
        /// <returns></returns>
        public abstract bool InitializeDataSource();

        /// <summary>
        /// This method checks the compatibility of device.
        /// </summary>
        /// <returns></returns>
        public abstract bool CheckDeviceValidity();

        /// <summary>
        /// This method loads common resource file
        /// </summary>
        public abstract void LoadResourceFile();

        /// <summary>
        /// Performs the specific dispose functions
        /// </summary>
        public override void Dispose()
        {
            // The device is stopped first, because once _Device is cleared below there is no
            // reference left here to stop it with.
            if (_Device != null)
            {
                _Device.Stop();
            }
            _DeviceRegistry = null;
            _Device = null;
            _DataSource = null;
            // Dispose(bool) then releases what a derived application holds (its channel) and the
            // container with what it holds. The container also holds this application, whose
            // Dispose it calls again: with the fields cleared first, that call stops nothing.
            base.Dispose();
            Container = null;
        }
    }
}
