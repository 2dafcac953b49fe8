namespace UIP.Configuration
{
    /// <summary>
    /// Marker Interface that identifies an Operation or element as being a factory instantiable special case of configuration element.
    /// </summary>
    public interface ISection
    {
        /// <summary>
        /// The name of the section
        /// </summary>
        string Name
        {
            // The section name is the key that GetSection looks up.
            get;
        }
    }
}
