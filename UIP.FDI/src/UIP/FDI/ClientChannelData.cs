namespace UIP.FDI
{
    /// <summary>
    /// Ties a client group and an access type to the frame used for that exchange.
    /// </summary>
    public class ClientChannelData
    {
        #region Fields

        /// <summary>
        /// The client group.
        /// </summary>
        public ClientGroup ClientGroup;

        /// <summary>
        /// The type of the access.
        /// </summary>
        public AccessType AccessType;

        /// <summary>
        /// The Hart Frame.
        /// </summary>
        public HartFrame HartFrame;

        #endregion
    }
}
