namespace UIP.Common
{
    /// <summary>
    /// Values a data source keeps as its communication status (IDataSource.SetCommunicationStatus),
    /// published by the device as the "DeviceCommunicationStatus" variable.
    /// </summary>
    public static class CommunicationStatusCode
    {
        public const int Good = 0;
        /// <summary>
        /// No answer, or no device found.
        /// </summary>
        public const int CommunicationError = 1;
    }
}
