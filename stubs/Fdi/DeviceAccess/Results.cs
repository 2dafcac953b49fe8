// Stand-in for the FDI host API (namespace Fdi.DeviceAccess), written from the project's callers.
using System;
using Fdi.DataTypes;

namespace Fdi.DeviceAccess
{
    /// <summary>
    /// Outcome of a read or write. Good and OKSuccess are the same value 0; every other member is
    /// non-zero. The project turns these into its own FDAStatusCode with (int) and treats only 0 as
    /// good, and treats 5101 (NoDeviceFound) as "no device, communication error". Bad (5100) and
    /// Exception (5112) match the project's FDAStatusCodes.Bad and BadExceptionOccured; the other
    /// Bad* codes count up from 5201 so that none of them reads as 5101.
    /// </summary>
    public enum StatusCode : uint
    {
        Good = 0,
        OKSuccess = 0,
        GoodCompletesAsynchronously = 1,
        Uncertain = 2,
        Bad = 5100,
        NoDeviceFound = 5101,
        Exception = 5112,
        BadTimeout = 5201,
        BadUnexpectedError = 5202,
        BadInternalError = 5203,
        BadOutOfMemory = 5204,
        BadCommunicationError = 5205,
        BadEncodingError = 5206,
        BadDecodingError = 5207,
        BadRequestTooLarge = 5208,
        BadResponseTooLarge = 5209,
        BadInvalidArgument = 5210,
        BadNodeIdUnknown = 5211,
        BadAttributeIdInvalid = 5212,
        BadNodeIdExists = 5213,
        BadNodeClassInvalid = 5214,
        BadParentNodeIdInvalid = 5215,
        BadReferenceTypeIdInvalid = 5216,
        BadReferenceNotAllowed = 5217,
        BadBrowseDirectionInvalid = 5218,
        BadNodeNotInView = 5219,
        BadTypeDefinitionInvalid = 5220,
        BadAttributeIdInvalidInAttribute = 5221,
        BadPresentationError = 5222,
        BadIndexRangeInvalid = 5223,
        BadIndexRangeNoData = 5224,
        BadNotReadable = 5225,
        BadNotWritable = 5226,
        BadDataEncodingUnsupported = 5227,
        BadInvalidTimestamp = 5228,
        BadLanguageNotSupported = 5229,
        BadOutOfRange = 5230,
        BadNoCommunication = 5231,
        BadDataTypeIdUnknown = 5232,
        BadConnectionRejected = 5233,
        BadCertificateInvalid = 5234,
        BadInvalidFdiData = 5235
    }

    /// <summary>
    /// Details of a failure: a symbolic id and a text.
    /// </summary>
    public class InnerErrorInfo
    {
        public InnerErrorInfo(string symbolicId, LocalizedText errorText)
        {
            SymbolicId = symbolicId;
            ErrorText = errorText;
        }

        public string SymbolicId { get; private set; }

        public LocalizedText ErrorText { get; private set; }
    }

    /// <summary>
    /// The answer for one ReadSpecifier. Value is null when StatusCode is not good.
    /// </summary>
    public class ReadResult
    {
        public DataValue Value { get; set; }

        public StatusCode StatusCode { get; set; }

        public DateTime SourceTimestamp { get; set; }

        public DateTime ServerTimestamp { get; set; }

        public InnerErrorInfo InnerErrorInfo { get; set; }
    }

    /// <summary>
    /// The answer for one WriteSpecifier.
    /// </summary>
    public class WriteResult
    {
        public StatusCode ResultCode { get; set; }

        public InnerErrorInfo InnerErrorInfo { get; set; }
    }
}
