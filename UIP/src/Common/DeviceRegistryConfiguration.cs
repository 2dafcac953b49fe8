/*
 * Loads a device registry configuration and lists the children of its "deviceSection" as
 * DeviceDefinition entries, which can then be looked up by type code or by vendor, version and
 * device type. The list stays null until Initialize runs, so lookups made before then fail.
 * Channel definitions are fetched from "channelSection" on each call and are not cached. Dispose
 * disposes every listed definition and drops the list before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Configuration;
using UIP.Util;
namespace UIP.Common
{
    public class DeviceRegistryConfiguration : Configuration.Configuration
    {
        #region Properties

        private List<DeviceDefinition> _DeviceDefinitionList = null;

        public List<DeviceDefinition> DeviceDefinitionList { get { return _DeviceDefinitionList; } }

        #endregion

        #region Methods

        internal void InitialzeDeviceList()
        {
            var Devices = GetSection("deviceSection");

            _DeviceDefinitionList = new List<DeviceDefinition>();

            // The foreach casts each child to DeviceDefinition, so a child of any other type
            // throws InvalidCastException.
            foreach (DeviceDefinition Device in Devices.Children)
            {
                _DeviceDefinitionList.Add(Device);
            }
        }

        public override bool Load(string configurationFilePath)
        {
            Guard.ArgumentNotNullOrEmptyString(configurationFilePath, "configurationFilePath");

            return base.Load(configurationFilePath);
        }

        public override void Initialize()
        {
            InitialzeDeviceList();
        }

        /// <summary>
        /// Matches on DeviceTypeCode alone and ignores vendor and version.
        /// </summary>
        public DeviceDefinition GetDeviceDefinition(DeviceIdentity deviceIdentity)
        {
            return GetDeviceDefinition(deviceIdentity.DeviceTypeCode);
        }

        /// <summary>
        /// Searches from the given version downward until exactly one definition matches vendor,
        /// type code and device type with a version range that contains it. Single throws on zero
        /// or several matches; the error is logged and the next lower version is tried. A value
        /// above 100 is divided by 10 on each pass. Example: "253" tries 25, 24 and down to 0;
        /// "1234" tries 123, then 12, 11 and so on. Non-numeric version text throws before the loop
        /// starts.
        /// </summary>
        public DeviceDefinition GetDeviceDefinition(string vendor, string deviceTypeCode, string version, string DeviceType)
        {
            int versionNumber = Convert.ToInt32(version);
            do
            {
                string tempVersion = versionNumber.ToString();

                if (versionNumber > 100)
                {
                    int truncatedVersionNumber = versionNumber / 10;
                    tempVersion = truncatedVersionNumber.ToString();
                }

                versionNumber = Convert.ToInt32(tempVersion);

                try
                {
                    var result = _DeviceDefinitionList
                        .Where(definition => definition.VendorCode == vendor
                                            && (definition.MinVersion <= versionNumber && definition.MaxVersion >= versionNumber)
                                            && definition.DeviceTypeCode == deviceTypeCode
                                            && definition.DeviceType == DeviceType).Single();

                    return result;
                }
                catch (Exception exception)
                {
                    Log.Error("Exception Captured in GetDeviceDefinition()", exception);
                }

                // Steps down one version. The loop ends after version 0 has been tried, and then
                // null is returned.
                tempVersion = (versionNumber - 1).ToString();
                versionNumber = Convert.ToInt32(tempVersion);

            } while (versionNumber > -1);

            return null;
        }

        /// <summary>
        /// Compares the definition's string code with the integer's text, so a configured "012"
        /// does not match 12. Returns the first match, or null.
        /// </summary>
        public DeviceDefinition GetDeviceDefinition(int deviceTypeCode)
        {

            return _DeviceDefinitionList.Where(D => D.DeviceTypeCode == deviceTypeCode.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Returns null when the name is absent or the element is not a ChannelDefinition.
        /// </summary>
        public ChannelDefinition GetChannelDefinition(string name)
        {
            var section = GetSection("channelSection");

            if (section.ContainsElement(name))
            {
                return section.GetElement(name) as ChannelDefinition;
            }

            return null;
        }

        /// <summary>
        /// Each definition is disposed before the list is cleared, so they are released only here,
        /// while the registry owns them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DeviceDefinitionList != null)
                {
                    System.Collections.IEnumerator DeviceEnumentory = _DeviceDefinitionList.GetEnumerator();
                    if (DeviceEnumentory != null)
                    {
                        while (DeviceEnumentory.MoveNext())
                        {
                            var DeviceDefinition = DeviceEnumentory.Current as DeviceDefinition;
                            if (DeviceDefinition != null)
                            {
                                DeviceDefinition.Dispose();
                                DeviceDefinition = null;
                            }
                        }
                    }
                    _DeviceDefinitionList.Clear();
                    _DeviceDefinitionList = null;
                }
            }
            //Call method of base class
            base.Dispose(disposing);
        }
        #endregion
    }
}
