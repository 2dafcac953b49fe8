using System;
using System.Text;
using UIP.Common;

namespace UIP.FDI
{
    /// <summary>
    /// Device identity whose named values sit in the base indexer under string keys; the string
    /// properties read and write through the AppConstants keys.
    /// </summary>
    public class FDIDeviceIdentity : DeviceIdentity
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FDIDeviceIdentity"/> class.
        /// </summary>
        public FDIDeviceIdentity()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serial number of the sensor
        /// </summary>
        public string SensorSerialNumber
        {
            // GetFailSafeString is used on every string read, so a missing key goes through that
            // helper rather than a direct indexer read.
            get { return GetFailSafeString(AppConstants.SENSOR_SERIAL_NUMBER); }
            set { this[AppConstants.SENSOR_SERIAL_NUMBER] = value; }
        }
        /// <summary>
        /// Unique long tag (32 Ascii characters) matching this device on the network.
        /// </summary>
        public string LongTag
        {
            get { return GetFailSafeString(AppConstants.LONG_TAG); }
            set { this[AppConstants.LONG_TAG] = value; }
        }

        /// <summary>
        /// Represents the transmitter's serial number
        /// </summary>
        public string TransmitterSerialNumber
        {
            get { return GetFailSafeString(AppConstants.TRANSMITTER_SERIAL_NUMBER); }
            set { this[AppConstants.TRANSMITTER_SERIAL_NUMBER] = value; }
        }
        /// <summary>
        /// Model of the sensor
        /// </summary>
        public string SensorModel
        {
            get { return GetFailSafeString(AppConstants.SENSOR_MODEL); }
            set { this[AppConstants.SENSOR_MODEL] = value; }
        }

        /// <summary>
        /// Stored as text under the literal key "FEATURE_KEY", not an AppConstants name; for
        /// example 5 is saved as "5" and read back through GetValueAsInteger.
        /// </summary>
        public int FeatureKey
        {
            get { return GetValueAsInteger("FEATURE_KEY"); }
            set { this["FEATURE_KEY"] = Convert.ToString(value); }
        }
        #endregion        
    }
}
