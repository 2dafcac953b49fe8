namespace UIP.Common
{
    /// <summary>
    /// A utility class containing status codes that are specific to CDX.
    /// For the purpose of localization, define status codes here and then implement localization definitions with resource files in a code generation project.
    /// Do not barrow from the FDAP standard because some of the meanings are ambiguous.
    /// </summary>
    public static class FDAStatusCodes
    {
        /// <summary>
        /// Zero means success; every failure code lies in 5100-5114.
        /// </summary>
        public const int Good = 0;
        /// <summary>
        /// Indicates a general failure which does not match any of the more specific status codes.
        /// </summary>
        public const int Bad = 5100;
        /// <summary>
        /// Incomplete messages, missing parameters, etc.
        /// </summary>
        public const int BadCommunicationError = 5101;
        /// <summary>
        /// The connection was closed.
        /// </summary>
        public const int BadConnectionClosed = 5102;
        public const int BadTypeMismatch = 5103;
        /// <summary>
        /// Indicates missing dependencies, missing endpoints, etc.
        /// </summary>
        public const int BadConfigurationError = 5104;
        public const int BadCommunicationAbort = 5105;
        /// <summary>
        /// The device did not respond in time.
        /// </summary>
        public const int BadTimeout = 5106;
        public const int BadUnknownResponse = 5107;
        public const int BadNodeIdInvalid = 5108;
        public const int BadDataLost = 5109;
        public const int BadWriteNotSupported = 5110;
        /// <summary>
        /// Device item not writable.
        /// </summary>
        public const int BadNotWritable = 5111;
        /// <summary>
        /// An exception was caught while handling the operation.
        /// </summary>
        public const int BadExceptionOccured = 5112;
        /// <summary>
        /// The data source is not running, so the request was not served.
        /// </summary>
        public const int Bad_OutOfService = 5113;
        /// <summary>
        /// No value is available for the item.
        /// </summary>
        public const int BadNotAvailable = 5114;
    }
}
