using System;

using C5;

namespace UIP.Configuration
{
    /// <summary>
    /// Configuration Elements are elements in a hierarchical fashion and contain a name, configuration properties and possible child
    /// elements. Handlers registered to interpret thedetails of the element may extend Configuration Elements. The root level elements
    /// are significant in that they identify what handler should be called to handle the configuration. Everything under each root level
    /// component is considered to be the complete iformation needed to initialize the Configuration element.
    /// This enables new handlers to be added, each with what is determined to be an opeque set of configuration details
    /// that only that particular handler needs to be concerned with.
    /// </summary>
    public interface IConfigurationElement:IDisposable
    {

        /// <summary>
        /// The Name of the configuration element
        /// </summary>
        string Name {
            // The name is what GetElement and RemoveElement match against.
            get;
        }

        /// <summary>
        /// List of this elements children
        /// </summary>
        ConfigurationElementCollection Children {
            get;
        }

        /// <summary>
        /// Configuration item which contains this element
        /// </summary>
        IConfigurationElement Parent {
            // Tracks the tree position; Depth is expected to stay consistent with Parent.
            get;
            set;
        }

        /// <summary>
        /// The depth of the element in the configuration tree structure
        /// </summary>
        int Depth {
            get;
            set;
        }

        /// <summary>
        /// Gives us some flexibility in deciding when or if we want to include this element in a given configuration tree.
        /// The default is for the element to be include in the tree
        /// </summary>
        string IncludeIf {
            // A condition that decides whether this element is included in the tree.
            get; set;
        }
        /// <summary>
        /// The documentType name for the element.  If set the child element should conform to 
        /// that named docType.
        /// </summary>
        string TypeOf {
            get;set;
        }

        /// <summary>
        /// Names a sibling element this element is placed before when it is merged.
        /// </summary>
        string InsertBefore {
            get;set;
        }

        /// <summary>
        /// Names a sibling element this element is placed after when it is merged.
        /// </summary>
        string InsertAfter {
            get;set;
        }

        /// <summary>
        /// Places the element at the start of the parent's children when it is merged.
        /// </summary>
        bool InsertAtBeginning { get; set; }

        /// <summary>
        /// Places the element at the end of the parent's children when it is merged.
        /// </summary>
        bool InsertAtEnd { get; set; }

        /// <summary>
        /// Position of the element among its parent's children.
        /// </summary>
        int ElementIndex { get; set; }

	/// <summary>
	/// Gets a child element by name.  .i.e. fetches an element by its id attribute value
	/// </summary>
        /// <param name="elementName">Element name of child to get</param>
	/// <returns>Identified child</returns>
        IConfigurationElement GetElement(string elementName);

	/// <summary>
	/// Tests if the configuration element has an alements with the name provided
	/// </summary>
        bool ContainsElement(string elementName);

	/// <summary>
	/// Removes a child element by name.  .i.e. removes an element by its id attribute value
	/// </summary>
        /// <param name="elementName">element name of element node to remove</param>
	void RemoveElement(string elementName);

	/// <summary>
	/// Removes an element from the configuration children element collection
	/// </summary>
        /// <param name="configElement">configEement to remove</param>
	void RemoveElement(IConfigurationElement configElement);

	/// <summary>
	/// Add an element to the configuration children element collection
	/// </summary>
        /// <param name="configElement">Element to add to children collection</param>
	void AddElement(IConfigurationElement configElement);

	/// <summary>
        /// Inserts an element in the configuration children element collection
	/// </summary>
	void InsertElement(int index, IConfigurationElement configElement);

	/// <summary>
	/// Removes an element at the given position (index) from the configuration element child collection.
	/// </summary>
	/// <param name="position">the positional index</param>
	void RemoveElement(int position);

	/// <summary>
	/// Returns the size of the configuration element children collection
	/// </summary>
	/// <returns>size of the children collection</returns>
	int GetElementCount();
    }
}
