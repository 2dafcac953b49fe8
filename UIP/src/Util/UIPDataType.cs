/*
 * Holds string constants that name the data types of device items. The class is abstract and its
 * constructor is protected, so it can't be created on its own.
 */
namespace UIP.Util
{
    /// <summary>
    /// Names of the data types used for device items.
    /// </summary>
    public abstract class UIPDataType
    {
        /// <summary>
        /// Each constant's value is its own name.
        /// </summary>
        public const string Bool = "Bool";
        public const string Byte = "Byte";
        public const string Int16 = "Int16";
        public const string Int24 = "Int24";
        public const string Int32 = "Int32";
        public const string Float = "Float";
        public const string Packed = "Packed";
        public const string String = "String";
        public const string UInt16 = "UInt16";
        public const string UInt32 = "UInt32";
        public const string Date = "Date";

        /// <summary>
        /// Constructor
        /// </summary>
        protected UIPDataType()
        {
        }
    }
}
