namespace uFdiUIP.DataTypes
{
    /// <summary>
    /// Outcome of a read or write of one item. The top two bits give the severity as in OPC UA:
    /// 0 Good, 0x40000000 Uncertain, 0x80000000 Bad; the lower bits only tell the codes apart.
    /// </summary>
    public enum StatusCode : uint
    {
        Good = 0x00000000,
        GoodCompletesAsynchronously = 0x002E0000,
        Uncertain = 0x40000000,
        Bad = 0x80000000,
        BadUnexpectedError = 0x80010000,
        BadInternalError = 0x80020000,
        BadOutOfMemory = 0x80030000,
        BadCommunicationError = 0x80050000,
        BadEncodingError = 0x80060000,
        BadDecodingError = 0x80070000,
        BadUnknownResponse = 0x80090000,
        BadTimeout = 0x800A0000,
        BadDataTypeIdUnknown = 0x80110000,
        BadCertificateInvalid = 0x80120000,
        BadInvalidTimestamp = 0x80230000,
        BadSessionIdInvalid = 0x80250000,
        BadNoCommunication = 0x80310000,
        BadNodeIdUnknown = 0x80340000,
        BadAttributeIdInvalid = 0x80350000,
        BadIndexRangeInvalid = 0x80360000,
        BadIndexRangeNoData = 0x80370000,
        BadDataEncodingUnsupported = 0x80390000,
        BadNotReadable = 0x803A0000,
        BadNotWritable = 0x803B0000,
        BadOutOfRange = 0x803C0000,
        BadReferenceTypeIdInvalid = 0x804C0000,
        BadBrowseDirectionInvalid = 0x804D0000,
        BadNodeNotInView = 0x804E0000,
        BadParentNodeIdInvalid = 0x805B0000,
        BadReferenceNotAllowed = 0x805C0000,
        BadNodeIdExists = 0x805E0000,
        BadNodeClassInvalid = 0x805F0000,
        BadTypeDefinitionInvalid = 0x80630000,
        BadNoData = 0x809B0000,
        BadInvalidArgument = 0x80AB0000,
        BadConnectionRejected = 0x80AC0000,
        BadRequestTooLarge = 0x80B80000,
        BadResponseTooLarge = 0x80B90000,
        BadAttributeIdInvalidInAttribute = 0x80F00000,
        BadPresentationError = 0x80F10000,
        BadLanguageNotSupported = 0x80F20000,
        BadInvalidFdiData = 0x80F30000
    }

    /// <summary>
    /// The status codes as numbers, for Utility.GetStatusCode.
    /// </summary>
    public static class StatusCodes
    {
        public const uint Good = (uint)StatusCode.Good;
        public const uint BadCommunicationError = (uint)StatusCode.BadCommunicationError;
        public const uint BadUnknownResponse = (uint)StatusCode.BadUnknownResponse;
        public const uint BadSessionIdInvalid = (uint)StatusCode.BadSessionIdInvalid;
        public const uint BadNoData = (uint)StatusCode.BadNoData;
    }
}
