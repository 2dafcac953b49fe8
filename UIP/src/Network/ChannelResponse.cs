/*
 * Holds what a channel returns for a query: the raw reply bytes, a status code and optional
 * diagnostic information. The producer sets each one independently, with no validation.
 */
using UIP.Common;

namespace UIP.Network
{
	public class ChannelResponse : IChannelResponse
	{
		#region Private Members
		private byte[] _Data;
		private FDAStatusCode _StatusCode;
		private DiagnosticInfo _DiagnosticInfo;
		#endregion

		#region IChannelResponse Members

        public byte[] Data
		{
			get { return _Data; }
			set { _Data = value; }
		}

		public FDAStatusCode StatusCode
		{
			get { return _StatusCode; }
			set { _StatusCode = value; }
		}

		public DiagnosticInfo DiagnosticInfo
		{
			get { return _DiagnosticInfo; }
			set { _DiagnosticInfo = value; }
		}

		#endregion
	}
}
