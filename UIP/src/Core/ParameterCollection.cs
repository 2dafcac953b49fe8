using System;
using System.Collections.Generic;

namespace UIP.Core
{
    /// <summary>
    /// The parameters a command sends, in order.
    /// </summary>
    public class RequestParameterCollection : List<IParameter>
    {
    }

    /// <summary>
    /// The parameters a command's reply is unpacked into, in order.
    /// </summary>
    public class ResponseParameterCollection : List<IParameter>
    {
    }

    public class ParameterCollection : Dictionary<IParameter, String>, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing only empties the dictionary; the parameter keys themselves are not disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(disposing)
                this.Clear();
        }

        
    }
}
