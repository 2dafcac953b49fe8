using C5;

namespace UIP.Configuration
{
    /// <summary>
    /// Contains all the configuration details for the Device.
    /// </summary>
    public interface IConfiguration : System.IDisposable
    {

        /// <summary>
        /// Adds a section to the configuration root level. 
        /// Frequently this will be a "section" defined by an xml tag.
        /// </summary>
        /// <param name="section">section to add to config</param>
        /// <see cref="Section"/>
        void AddSection(Section section);

        /// <summary>
        /// Gets a named section from the root level element collection.  
        /// </summary>
        /// <param name="sectionName">The component id of the section to search the configuration tree for</param>
        Section GetSection(string sectionName);

        /// <summary>
        /// checks if a particular named section exists at the root level of the component configuration.
        /// </summary>
        /// <param name="sectionName">The name to look for</param>
        /// <returns>true if a matching section was found</returns>
        bool HasSection(string sectionName);

        /// <summary>
        /// Removes the section from the component configuration.
        /// </summary>
        /// <param name="section">Section to remove</param>
        void RemoveSection(Section section);
        /// <summary>
        /// Removes the named section from the component configuration.
        /// </summary>
        /// <param name="sectionName">The name of the section to remove</param>
        void RemoveSection(string sectionName);
        /// <summary>
        /// Loads a configuration from a file.  
        /// This file is expected to be in the XML format understood by UIP.
        /// </summary>
        /// <param name="path">The path to the file and fileName</param>
        /// <returns>success of the operation</returns>
        bool Load(string path);
    }
}
