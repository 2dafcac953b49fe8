namespace uFdiUIP.DataTypes.Communication.HART
{
    /// <summary>
    /// A HART command to send: its number and its request data bytes.
    /// </summary>
    public class HartTransactionRequest : TransactionRequest
    {
        public ushort CommandNumber { get; set; }

        public byte[] CommunicationData { get; set; }
    }

    /// <summary>
    /// The two status bytes of a HART reply: the response code (0 is success; with bit 7 set it
    /// reports a communication error instead) and the field device status.
    /// </summary>
    public class HartResponseStatus
    {
        public int CommandStatus { get; set; }

        public int DeviceStatus { get; set; }
    }

    /// <summary>
    /// A HART reply: its status bytes, and the data bytes that follow them.
    /// </summary>
    public class HartTransactionResponse : TransactionResponse
    {
        public HartResponseStatus Status { get; set; }

        public byte[] CommunicationData { get; set; }
    }
}
