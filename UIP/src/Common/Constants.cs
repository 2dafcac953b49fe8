/*
 * Declares string constants for connection settings and device identity, plus one integer
 * constant. The class has no other members.
 */
namespace UIP.Common
{
    public class Constants
    {
        public const string PORT		        = "PORT"; 
	    public const string STOP_BITS	        = "STOP_BITS"; 
        public const string PARITY	            = "PARITY"; 
        /// <summary>
        /// The value differs from the constant name: it is BAUDRATE, with no underscore.
        /// </summary>
        public const string BAUD_RATE	        = "BAUDRATE"; 
        public const string ADDRESS	        = "ADDRESS";  
        public const string CONNECTION_TYPE	    = "CONNECTION_TYPE"; 
        public const string HOST                = "HOST"; 
        public const string DEVICE_TAG          = "DEVICE_TAG";  
        public const string VENDOR_CODE         = "VENDOR";  
        public const string VERSION             = "VERSION"; 
        public const string DEVICE_TYPE_CODE    = "DEVICE_TYPE_CODE"; 
        /// <summary>
        /// Unlike the other upper-case values, this one is mixed case, so an ordinal comparison
        /// with DEVICEID or DEVICE_ID does not match it.
        /// </summary>
        public const string DEVICE_ID           = "DeviceID"; 
    
        public const string DEVICE_NAME         = "DEVICE_NAME";
        public const string VENDOR_NAME         = "VENDOR_NAME";
        public const string VERSION_TEXT        = "VERSION_TEXT";
        public const string FEATURE_KEY         = "FEATURE_KEY";
   
        public const int ENGLISH = 1033;
    }
}
