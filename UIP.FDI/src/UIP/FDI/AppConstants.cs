/*
 * Holds the FDI app's string constants: a localization file path pattern and the keys under which
 * device identity values are stored.
 */
namespace UIP.FDI
{
    /// <summary>
    /// All Constant in terms of FDI App.
    /// </summary>      
    public class AppConstants
    {
        /// <summary>
        /// {0} is a composite-format slot for the language folder name.
        /// </summary>
        public const string LOCALIZATION_FILE_PATH = @"AppData\Languages\{0}\Application.lang";
        public const string SENSOR_SERIAL_NUMBER = "SensorSerialNumber";
        public const string LONG_TAG = "LongTag";
        public const string TRANSMITTER_SERIAL_NUMBER = "TransmitterSerialNumber";
        public const string SENSOR_MODEL = "SensorModel";
    }
}
