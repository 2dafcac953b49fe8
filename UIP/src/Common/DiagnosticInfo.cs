using System;
using UIP.Util;


namespace UIP.Common
{
    /// <summary>
    /// Diagnostic info used for reporting errors
    /// </summary>
    public class DiagnosticInfo : IFormattable
    {

        /// <summary>
        /// Backs Data; no shown code reads it.
        /// </summary>
        private object _Data;

        #region Constructor
        /// <summary>
        /// default constructor
        /// </summary>
        public DiagnosticInfo()
        {
            // Every constructor assigns a new UID; the default status is Good.
            UID = Guid.NewGuid();
            StatusCode = FDAStatusCode.Good;
        }
        /// <summary>
        /// Constructor with status code, namespace uri and symbolic id
        /// </summary>
        public DiagnosticInfo(FDAStatusCode statusCode, Int32 nameSpaceUri, Int32 symbolicId)
        {
            StatusCode = statusCode;
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }
        /// <summary>
        /// Constructor with status code, namespace uri, symbol id and additional information
        /// </summary>
        public DiagnosticInfo(FDAStatusCode statusCode, Int32 nameSpaceUri, Int32 symbolicId, String addtionalInfo)
        {
            AdditionalInfo = addtionalInfo;
            StatusCode = statusCode;
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor with status code, namespace uri and symbolic id
        /// </summary>
        public DiagnosticInfo(Int32 statusCode, Int32 nameSpaceUri, Int32 symbolicId)
        {
            // The Int32 overloads wrap the raw code in a new FDAStatusCode.
            StatusCode = new FDAStatusCode(statusCode);
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor with status code, namespace uri, symbol id and additional information
        /// </summary>
        public DiagnosticInfo(Int32 statusCode, Int32 nameSpaceUri, Int32 symbolicId, String addtionalInfo)
        {
            StatusCode = new FDAStatusCode(statusCode);
            NamespaceUri = nameSpaceUri;
            SymbolicId = symbolicId;
            AdditionalInfo = addtionalInfo;
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Constructor with status code
        /// </summary>
        public DiagnosticInfo(FDAStatusCode statusCode)
        {
            StatusCode = statusCode;
            // Only error codes get this summary; other codes leave AdditionalInfo null. Parts are
            // joined without separators, so Code 5 gives text beginning "AppErrorCode :
            // 5Classification : ".
            if (FDAStatusCode.IsError(statusCode))
            {
                AdditionalInfo = "AppErrorCode : " + statusCode.Code + "Classification : " + statusCode.Classification +
                    "Message" + statusCode.Message + "SpecErrorCode" + statusCode.SpecErrorCode;
            }
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// Raw code only: AdditionalInfo stays null even for error codes, unlike the FDAStatusCode
        /// overload.
        /// </summary>
        public DiagnosticInfo(Int32 statusCode)
        {
            StatusCode = new FDAStatusCode(statusCode);
            UID = Guid.NewGuid();
        }

        /// <summary>
        /// AdditionalInfo is taken as given; no summary is built for error codes.
        /// </summary>
        public DiagnosticInfo(FDAStatusCode statusCode, String additionalInfo)
        {
            StatusCode = statusCode;
            AdditionalInfo = additionalInfo;
            UID = Guid.NewGuid();
        }
        public DiagnosticInfo(Int32 statusCode, String additionalInfo)
        {
            StatusCode = new FDAStatusCode(statusCode);
            AdditionalInfo = additionalInfo;
            UID = Guid.NewGuid();
        }
        #endregion


        public String ToString(string format, IFormatProvider formatProvider)
        {
            Guard.StringNotNullOrEmpty(format, "format");
            if (format == null)
                throw new FormatException("Invalid format string");
            return string.Format("{0}:{1}", AdditionalInfo, InnerDiagnosticInfo);
        }

        /// <summary>
        /// Set to a new Guid by every constructor and not exposed outside the class.
        /// </summary>
        private Guid UID
        {
            get;
            set;
        }
        /// <summary>
        /// Property specific string e.g. property has out of range value
        /// </summary>
        public string PropertyString
        {
            get;
            set;
        }
        
        /// <summary>
        /// Additional information about the problem being encountered
        /// </summary>
        public string AdditionalInfo
        {
            get;
            set;
        }
        /// <summary>
        /// Nested information if any.
        /// </summary>
        public DiagnosticInfo InnerDiagnosticInfo
        {
            get;
            set;
        }
        
        public FDAStatusCode StatusCode
        {
            get;
            set;
        }
        public Int32 NamespaceUri
        {
            get;
            set;
        }
        public Int32 SymbolicId
        {
            get;
            set;
        }
        public Int32 LocalizedText
        {
            get;
            set;
        }
        public object Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
    }
}
