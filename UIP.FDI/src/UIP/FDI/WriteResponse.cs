using Fdi;
using Fdi.DeviceAccess;

namespace UIP.FDI
{
    /// <summary>
    /// WriteResults stays null whenever Exception has been set.
    /// </summary>
    public class WriteResponse : Response
    {
        public FdiList<WriteResult> WriteResults { get; set; }
    }
}
