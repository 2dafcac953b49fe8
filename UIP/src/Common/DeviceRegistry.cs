/*
 * Loads the device registry configuration from the package's Repositories/DeviceRegistry.xml
 * during construction and exposes it read-only. Dispose releases that configuration.
 */
using System;
using UIP.Core;

namespace UIP.Common
{
    public class DeviceRegistry : IDisposable
    {
        DeviceRegistryConfiguration _Configuration;
        public DeviceRegistryConfiguration Configuration
        {
            get { return _Configuration; }
        }


        public DeviceRegistry(IUIPPackage package)
        {
            _Configuration = new DeviceRegistryConfiguration();
            string configurationXMLFullPath = package.GetFileAbsoultePath("Repositories/DeviceRegistry.xml");
            // Initialize runs only if Load reports success. On failure the configuration object is
            // still kept and exposed through Configuration, just never initialized.
            bool success = _Configuration.Load(configurationXMLFullPath);

            if(success)
                _Configuration.Initialize();
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the device registry configuration.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes and releases the configuration when called from <see cref="Dispose()"/>.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The null check and reset make a repeated Dispose do nothing; after disposal,
                // Configuration returns null.
                if(_Configuration != null)
                {
                    _Configuration.Dispose();
                    _Configuration = null;
                }
            }
        }
        #endregion
    }
}
