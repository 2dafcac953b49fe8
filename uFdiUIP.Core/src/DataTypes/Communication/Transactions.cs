namespace uFdiUIP.DataTypes.Communication
{
    /// <summary>
    /// How a transaction went on the way to the device and back.
    /// </summary>
    public enum CommunicationErrors
    {
        GenericSuccess,
        InvalidResponse
    }

    /// <summary>
    /// Why a transaction failed: the error class, a code and a text.
    /// </summary>
    public class ErrorInformation
    {
        public CommunicationErrors Error { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorDescriptor { get; set; }
    }

    /// <summary>
    /// One request to the device; the response carries the same Id.
    /// </summary>
    public class TransactionRequest
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// The answer to a TransactionRequest. ErrorInformation is null when the transaction reached
    /// the device and came back.
    /// </summary>
    public class TransactionResponse
    {
        public string Id { get; set; }

        public ErrorInformation ErrorInformation { get; set; }
    }
}
