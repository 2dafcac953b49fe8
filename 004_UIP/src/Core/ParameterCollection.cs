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

    /// <summary>
    /// Maps each parameter (by reference) to the name of the command that carries it.
    /// </summary>
    public class ParameterCollection : Dictionary<IParameter, String>, IDisposable
    {
        /// <summary>
        /// Disposing only empties the map.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
    }
}
