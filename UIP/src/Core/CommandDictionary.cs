/*
 * Maps each command name to its ordered list of parameters. Disposing only clears the entries; it
 * does not dispose the parameters themselves.
 */
using System;
using System.Collections.Generic;

namespace UIP.Core
{
    public class CommandDictionary : Dictionary<String, List<IParameter>>, IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
                this.Clear();
        }

       
    }
}
