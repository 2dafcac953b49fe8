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
}
