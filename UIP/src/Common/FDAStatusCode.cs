/*
 * Wraps an integer status code with an optional message, spec error code and classification;
 * IsGood and IsError treat 0 as good and anything else as an error. An int converts implicitly
 * into a status. The ordering operators compare Code, and == and != are defined only against
 * UInt32, while Equals and GetHashCode keep reference identity. Each named static property builds
 * a new instance on every read, so changing one does not affect later reads.
 */
using System;

namespace UIP.Common
{
    public class FDAStatusCode
    {
        private int _Code;
        private string _Message;
        private int _SpecErrorCode;
        private string _Classification;

        public int Code { get { return _Code; } set { _Code = value; } }
        public string Message { get { return _Message; } set { _Message = value; } }

        public int SpecErrorCode { get { return _SpecErrorCode; } set { _SpecErrorCode = value; } }
        public string Classification { get { return _Classification; } set { _Classification = value; } }

        #region Constructors
        public FDAStatusCode() { }

        public FDAStatusCode(int code)
        {
            _Code = code;
        }

        public FDAStatusCode(int code, string message)
        {
            _Code = code;
            _Message = message;
        }

        /// <summary>
        /// An "Info" classification is mapped to Good's code while SpecErrorCode keeps the
        /// original. Example: Info with Code 17 gives Code = Good.Code and SpecErrorCode 17.
        /// Message holds the MessageID, not message text.
        /// </summary>
        public FDAStatusCode(ErrorDefinition errDefn)
        {
            _Code = (errDefn.Classification == "Info") ? FDAStatusCode.Good.Code : errDefn.Code;
            _SpecErrorCode = errDefn.Code;
            this.Classification = errDefn.Classification;
            this.Message = errDefn.MessageID;
        }
        #endregion

        #region Operator
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Both sides are widened to Int64, so a negative Code never equals a large UInt32.
        /// Example: Code -1 against 4294967295 is not equal. A null status throws
        /// NullReferenceException.
        /// </summary>
        public static bool operator !=(FDAStatusCode a, UInt32 b)
        {
            return !(a.Code == (Int64)b);
        }

        public static bool operator ==(FDAStatusCode a, UInt32 b)
        {
            return a.Code == (Int64)b;
        }

        public static bool operator <(FDAStatusCode a, FDAStatusCode b)
        {
            return a._Code < b._Code;
        }

        public static bool operator >(FDAStatusCode a, FDAStatusCode b)
        {
            return a._Code > b._Code;
        }

        /// <summary>
        /// Null converts to 0, and a negative Code throws OverflowException from Convert.ToUInt32.
        /// </summary>
        public static explicit operator UInt32(FDAStatusCode code)
        {
            if (ReferenceEquals(code, null))
                return 0;
            return Convert.ToUInt32(code.Code);
        }

        public static implicit operator FDAStatusCode(int code)
        {
            return new FDAStatusCode(code);
        }
        #endregion

        #region Status Codes
        public static FDAStatusCode Good { get { return new FDAStatusCode(FDAStatusCodes.Good); } }
        public static FDAStatusCode Bad { get { return new FDAStatusCode(FDAStatusCodes.Bad); } }
        /// <summary>
        /// Built from the same FDAStatusCodes.Bad value as Bad.
        /// </summary>
        public static FDAStatusCode GenericBadInvalidValue { get { return new FDAStatusCode(FDAStatusCodes.Bad); } }
        public static FDAStatusCode BadNotAvailable { get { return new FDAStatusCode(FDAStatusCodes.BadNotAvailable); } }
        public static FDAStatusCode BadNotWritable { get { return new FDAStatusCode(FDAStatusCodes.BadNotWritable); } }
        #endregion

        #region Static Methods
        /// <summary>
        /// Tests Code against 0 directly rather than against Good.Code.
        /// </summary>
        public static bool IsGood(FDAStatusCode code)
        {
            return code.Code == 0;
        }

        public static bool IsGood(uint code)
        {
            return code == 0;
        }

        public static bool IsError(FDAStatusCode code)
        {
            return code.Code != 0;
        }
        #endregion

        /// <summary>
        /// Example: Code 5, SpecErrorCode 0 and no message give "Status : 5, 0,  " with a trailing
        /// space.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Status : {0}, {1}, {2} ", _Code, _SpecErrorCode, _Message);
        }
    }
}
