using System;

namespace UIP.FDI
{
    /// <summary>
    /// TransferData holds the raw reply string exactly as the host returned it.
    /// </summary>
    public class TransferResponse : Response
    {
        public String TransferData { get; set; }
    }
}
