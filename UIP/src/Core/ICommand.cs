namespace UIP.Core
{
    /// <summary>
    /// A named command that pairs its request parameters with the response parameters it expects.
    /// </summary>
    public interface ICommand:System.IDisposable
    {
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>
        /// The Name.
        /// </value>
        string Name
        {
            // The name identifies this command.
            get;set;
        }

        /// <summary>
        /// Gets or sets the Requests.
        /// </summary>
        /// <value>
        /// The Requests.
        /// </value>
        RequestParameterCollection Requests
        {
            // Outgoing parameters; Responses holds those to be unpacked.
            get;set;
        }

        /// <summary>
        /// Gets or sets the Responses.
        /// </summary>
        /// <value>
        /// The Responses.
        /// </value>
        ResponseParameterCollection Responses
        {
            get;set;
        }
    }
}
