using System;

namespace UIP.Core
{
    /// <summary>
    /// Base of a device command: a name and the request and response parameters it packs and
    /// unpacks.
    /// </summary>
    public abstract class Command : ICommand
    {
        protected RequestParameterCollection _Requests;
        protected ResponseParameterCollection _Responses;

        public string Name { get; set; }

        public RequestParameterCollection Requests
        {
            get { return _Requests; }
            set { _Requests = value; }
        }

        public ResponseParameterCollection Responses
        {
            get { return _Responses; }
            set { _Responses = value; }
        }

        /// <summary>
        /// Prepares the command before use; true when it can be used.
        /// </summary>
        public virtual bool Initialize()
        {
            return true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Requests = null;
                _Responses = null;
            }
        }
    }
}
