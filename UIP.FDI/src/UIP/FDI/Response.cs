/*
 * Carries the outcome of an asynchronous device read: ReadResponse adds the read results to the
 * Exception that every Response has.
 */
using System;
using Fdi.DeviceAccess;

namespace UIP.FDI
{
    public class ReadResponse : Response
    {
        #region Properties

        public Fdi.FdiList<ReadResult> ReadResults
        {
            get;
            set;
        }

        #endregion
    }

    public abstract class Response
    {
        #region Properties

        public Exception Exception
        {
            get; set;
        }
        #endregion
    }
}
