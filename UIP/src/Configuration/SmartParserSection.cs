/*
 * Builds a tree of configuration elements from one section of configuration XML. Process registers
 * the section when its name is new and then calls Parse. Parse walks the start elements in
 * document order and finds each node's parent by comparing stored Depth values with the reader's
 * depth. It then adds, refines, removes or inserts a template copy according to the element name.
 * New elements are created from a type key looked up in configurationElementTypeSection, and
 * attribute values are copied onto properties tagged with ConfigXMLFieldAttribute, with the
 * lookups cached per type until Dispose clears them.
 */
using System;
using System.Collections.Generic;
using UIP.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using UIP.Util;
using System.Diagnostics;
using InversionOfControl;

namespace UIP.Configuration
{
    public class SmartParserSection : Section
    {
        /// <summary>
        /// Maps each concrete element type to a table of XML attribute name to the property tagged
        /// with that name. ExtractElementDefinition fills it lazily, one match at a time. Names
        /// that match no property are never stored, so they are scanned again each time they occur.
        /// </summary>
        protected Dictionary<Type,Dictionary<string, PropertyInfo>> _TypePropertyDictionary = new Dictionary<Type,Dictionary<string,PropertyInfo>>();
        
        public SmartParserSection(string name, IConfiguration configuration) : base(name, configuration)
        {
        }

        /// <summary>
        /// Returns a new element for a type key. The key must name an ElementTypeDefinition in
        /// configurationElementTypeSection whose TargetType is not null, and that type is then
        /// created through a container. Each missing piece is logged and raised as a plain
        /// Exception, which Parse catches per node.
        /// </summary>
        private IConfigurationElement CreateElementDefinition(string typeOf)
        {
            Guard.StringNotNullOrEmpty(typeOf, "typeOf");
            IConfigurationElement pElement = null;
            // The type section must already be in _Configuration before any section that creates
            // elements is parsed; otherwise every creation here fails.
            Section pConfigurationElementTypeSection = _Configuration.GetSection("configurationElementTypeSection");
            if (pConfigurationElementTypeSection == null)
            {
                Log.Error("could not find configurationElementTypeSection section in the configuration file");
                throw new Exception("Could not find section for type definition for the " + typeOf + " element ");
            }
            else
            {
                if (!pConfigurationElementTypeSection.ContainsElement(typeOf))
                {
                    Log.Error("Could not find typeof attribute definition for the " + typeOf + " element ");
                    throw new Exception("Could not find type definition for the " + typeOf + " element ");
                }
                else
                {
                    // The lookup result is cast with as, so an entry of another type is treated
                    // like a missing definition.
                    ElementTypeDefinition pElementTypeDefinition = pConfigurationElementTypeSection.GetElement(typeOf) as ElementTypeDefinition;
                    if (pElementTypeDefinition == null)
                    {
                        Log.Error("Could not find element definition for the " + typeOf + " element ");
                        throw new Exception("Could not find type definition for the " + typeOf + " element ");
                    }
                    else if (pElementTypeDefinition.TargetType == null)
                    {
                        Log.Error("Could not find class definition for the " + typeOf + " element ");
                        throw new Exception("Could not find target type definition for the " + typeOf + " element ");
                    }
                    else
                    {                        
                        try
                        {
                          CompactContainer container = new CompactContainer();
                          container.AddComponent("type", pElementTypeDefinition.TargetType);
                          pElement = container.Resolve<ElementDefinition>("type"); 
                        }
                        catch (Exception pException)
                        {
                            Log.Error("Error while create instance for " + typeOf + " element ", pException);
                            // The caught exception is only logged; the new Exception names the
                            // target type but does not carry the original as its inner exception.
                            throw new Exception("Could not create type definition for the " + pElementTypeDefinition.TargetType);
                        }
                    }
                }
            }
            return pElement;
        }

        /// <summary>
        /// Copies the current XML element's attributes onto configurationElement's properties. Each
        /// attribute's property comes from the cache, or from a scan of the type's public
        /// properties for one whose first ConfigXMLFieldAttribute has the same name. The text is
        /// then converted by property type and set, and attributes with no matching property are
        /// ignored.
        /// </summary>
        private void ExtractElementDefinition(ConfigXmlReader configXmlReader, IConfigurationElement configurationElement)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            Guard.ArgumentNotNull(configurationElement, "configurationElement");

            ConfigurationElement pConfigurationElement = configurationElement as ConfigurationElement;

            Type pType = configurationElement.GetType();
            // When the element has no attributes, MoveToFirstAttribute returns false, nothing is
            // set and the reader stays on the element.
            if (configXmlReader.MoveToFirstAttribute())
            {
                do
                {
                    if (!_TypePropertyDictionary.ContainsKey(pType))
                        _TypePropertyDictionary[pType] = new Dictionary<string,PropertyInfo>();

                    Dictionary<string, PropertyInfo> pDictionary = _TypePropertyDictionary[pType];
                    string propertyName = configXmlReader.Name;
                    if (!pDictionary.ContainsKey(propertyName))
                    {
                        PropertyInfo[] properties = pType.GetProperties();
                        foreach (PropertyInfo item in properties)
                        {
                            ConfigXMLFieldAttribute[] pConfigXMLFieldAttributes = item.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false) as ConfigXMLFieldAttribute[];
                            if (pConfigXMLFieldAttributes != null && pConfigXMLFieldAttributes.Length > 0)
                            {
                                // Only the first ConfigXMLFieldAttribute on a property is
                                // compared, and == is ordinal and case-sensitive: an attribute
                                // written Enabled does not match a property tagged enabled.
                                if(propertyName==pConfigXMLFieldAttributes[0].Name)
                                {
                                    pDictionary[propertyName] = item; 
                                    break;
                                }
                            }
                        }
                    }

                    if (pDictionary.ContainsKey(propertyName))
                    {
                        PropertyInfo pPropertyInfo = pDictionary[propertyName];
                        if (pPropertyInfo != null)
                        {
                                // Only Int32 and bool get a conversion. Every other property type
                                // receives the raw attribute string, so string properties work,
                                // while a property of another type fails in SetValue and Parse
                                // skips the node.
                                if (pPropertyInfo.PropertyType.Equals(typeof(Int32)))
                                {
                                    // Convert.ToInt32 parses with the current culture: 12 gives
                                    // 12, an empty value or abc throws FormatException, and a
                                    // value above Int32.MaxValue throws OverflowException.
                                    Int32 value = Convert.ToInt32(configXmlReader.Value);
                                    pPropertyInfo.SetValue(configurationElement, value, null);
                                }
                                else if (pPropertyInfo.PropertyType.Equals(typeof(bool)))
                                {
                                    // Convert.ToBoolean accepts true or false in any letter case,
                                    // with surrounding white space; 1, yes or an empty value throw
                                    // FormatException.
                                    Boolean value = Convert.ToBoolean(configXmlReader.Value);
                                    pPropertyInfo.SetValue(configurationElement, value, null);
                                }
                                else
                                {
                                    pPropertyInfo.SetValue(configurationElement, configXmlReader.Value, null);
                                }
                        }
                    }                
                } while (configXmlReader.MoveToNextAttribute());

                // Moves the reader from the last attribute back to the element node. Without this,
                // Parse's later reads of Name, such as the TypeOf assignment in the default case,
                // would get an attribute name instead of the element name.
                configXmlReader.MoveToElement();
            }
        }
        /// <summary>
        /// Works from the other side: it walks the type's tagged properties and asks the reader for
        /// each attribute by name. It applies the same Int32, bool or string conversion and uses no
        /// cache.
        /// </summary>
        private void ExtractElementDefinition2(ConfigXmlReader configXmlReader, IConfigurationElement configurationElement)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            Guard.ArgumentNotNull(configurationElement, "configurationElement");

            ConfigurationElement pConfigurationElement = configurationElement as ConfigurationElement;

            Type pType = configurationElement.GetType();
            PropertyInfo[] pInfo = pType.GetProperties();
            foreach (PropertyInfo p in pInfo)
            {
                object[] myAttributes = p.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false);
                ConfigXMLFieldAttribute[] pConfigXMLFieldAttributes = myAttributes as ConfigXMLFieldAttribute[];

                if (null != pConfigXMLFieldAttributes && pConfigXMLFieldAttributes.Length > 0)
                {
                    string propertyName = pConfigXMLFieldAttributes[0].Name;
                    string value = configXmlReader.GetAttribute(propertyName);
                    // Missing and empty attributes are both skipped here, so an empty value leaves
                    // the property unchanged, whereas ExtractElementDefinition would set an empty
                    // string or fail to convert it.
                    if (!String.IsNullOrEmpty(value))
                    {
                        Type t = p.PropertyType;
                        if (t.Equals(typeof(Int32)))
                        {
                            Int32 setValue = Convert.ToInt32(value);
                            p.SetValue(configurationElement, setValue, null);
                        }
                        else if (t.Equals(typeof(bool)))
                        {
                            Boolean setValue = Convert.ToBoolean(value);
                            p.SetValue(configurationElement, setValue, null);
                        }
                        else
                        {
                            p.SetValue(configurationElement, value, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Places configurationElement among the parent's children by the first rule that applies:
        /// InsertAtBeginning, InsertAtEnd, InsertAfter naming an existing child, InsertBefore
        /// naming an existing child, and otherwise AddElement. An InsertAfter or InsertBefore that
        /// names an absent child is passed over to the next rule without any report.
        /// </summary>
        protected void _AddElementToParent(IConfigurationElement parentConfigurationElement, IConfigurationElement configurationElement)
        {
            // Starts as the current child count, the end of the list; the InsertAfter and
            // InsertBefore branches keep this value when GetElement returns null.
            int index = parentConfigurationElement.GetElementCount();
            if (configurationElement.InsertAtBeginning)
            {
                parentConfigurationElement.InsertElement(0, configurationElement);
            }
            else if (configurationElement.InsertAtEnd)
            {
                parentConfigurationElement.InsertElement(parentConfigurationElement.GetElementCount(), configurationElement);
            }
            else if (!string.IsNullOrWhiteSpace(configurationElement.InsertAfter) && parentConfigurationElement.ContainsElement(configurationElement.InsertAfter))
            {
                IConfigurationElement pElementAfter = parentConfigurationElement.GetElement(configurationElement.InsertAfter);
                if (pElementAfter != null)
                {
                    // With children A, B, C and InsertAfter B, IndexOf gives 1 and the element
                    // goes in at 2, giving A, B, X, C; an index of -1 keeps the end position.
                    int pElementAfterIndex = parentConfigurationElement.Children.IndexOf(pElementAfter);
                    if (pElementAfterIndex >= 0)
                        index = pElementAfterIndex + 1;
                }
                parentConfigurationElement.InsertElement(index, configurationElement);
            }
            else if (!string.IsNullOrWhiteSpace(configurationElement.InsertBefore) && parentConfigurationElement.ContainsElement(configurationElement.InsertBefore))
            {
                IConfigurationElement pElementBefore = parentConfigurationElement.GetElement(configurationElement.InsertBefore);
                if (pElementBefore != null)
                {
                    int pElementBeforeIndex = parentConfigurationElement.Children.IndexOf(pElementBefore);
                    // The element takes the named child's own index: with A, B, C and InsertBefore
                    // B, index 1 gives A, X, B, C. An IndexOf result of -1 becomes 0, the front of
                    // the list.
                    index = pElementBeforeIndex > 0 ? pElementBeforeIndex : 0;
                }
                parentConfigurationElement.InsertElement(index, configurationElement);
            }
            else
            {
                parentConfigurationElement.AddElement(configurationElement);
            }
        }

        /// <summary>
        /// Sets element.Parent and recurses into each child with element as its parent, so every
        /// node of the subtree points to its direct container; the recursion goes as deep as the
        /// subtree.
        /// </summary>
        protected void AssignParent(IConfigurationElement parent, IConfigurationElement element)
        {
            element.Parent = parent;
            foreach (IConfigurationElement item in element.Children)
            {
                AssignParent(element, item);
            }
        }
        /// <summary>
        /// Attaches a clone of the template under parent, not the template itself. AssignParent
        /// reparents the whole clone before _AddElementToParent positions it using the clone's own
        /// Insert settings.
        /// </summary>
        protected void InsertFromTemplate(IConfigurationElement parent, ConfigurationElement templateElement)
        {
            ConfigurationElement element = ObjectCopier.Clone(templateElement);
            AssignParent(parent, element);
            _AddElementToParent(parent, element);
        }
        /// <summary>
        /// Reads node by node and handles only start elements. pConfigurationElement is the last
        /// element created or refined, and pParentConfigurationElement is the element the current
        /// node attaches to. The names add, refine and remove need a typeof attribute, insert
        /// copies a template, and any other name is itself used as the type key.
        /// </summary>
        private void Parse(IConfigurationElement rootConfigurationElement, ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(rootConfigurationElement, "rootConfigurationElement");
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

            IConfigurationElement pParentConfigurationElement = rootConfigurationElement;
            IConfigurationElement pConfigurationElement = null;

            try
            {
                while (configXmlReader.Read())
                {
                    try
                    {
                        if (configXmlReader.IsStartElement())
                        {
                            string typeAttribVal = configXmlReader.GetAttribute("typeof");
                            string nameAttribVal = configXmlReader.GetAttribute("name");
                            string elementName = configXmlReader.Name;
                            // For add, refine and remove, a missing or empty typeof throws here,
                            // so the per-node catch skips the node and nothing is created, refined
                            // or removed.
                            if (elementName == "add" || elementName == "refine" || elementName == "remove")
                            {
                                if (string.IsNullOrEmpty(typeAttribVal))
                                {
                                    Log.Error("element " + nameAttribVal + "'s typeof attribute is missing" + String.Format("File : {0} Line {1}", configXmlReader.Filename, configXmlReader.LineNumber));
                                    throw new Exception("typeof for the element " + nameAttribVal + " is null");
                                }
                            }

                            if (pConfigurationElement != null)
                            {
                                int nestingDepth = configXmlReader.Depth;
                                pParentConfigurationElement = pConfigurationElement;
                                // Climbs from the last created or refined element until it reaches
                                // one shallower than the node; before the first element exists,
                                // the parent stays the root. Example: A at depth 2 has its child B
                                // at depth 3, and B came last. A node at depth 3 moves up from B
                                // (3 >= 3) and stops at A (2 < 3), so it becomes B's sibling. A
                                // node at depth 4 stops at B at once and becomes its child.
                                while (pParentConfigurationElement != null && pParentConfigurationElement.Depth >= configXmlReader.Depth)
                                {
                                    pParentConfigurationElement = pParentConfigurationElement.Parent;
                                }
                                // Null means no stored ancestor is shallower than the node, for
                                // example when the root's Depth is not below it; the node is then
                                // skipped with an error.
                                if (pParentConfigurationElement == null)
                                {
                                    Log.Error("Nil Parent object in parsing..");
                                    throw new Exception("Invalid PArsing or XML file ");
                                }
                            }

                            switch (configXmlReader.Name)
                            {
                                #region insert
                                // Copies the template named by the name attribute from
                                // templateSection under the computed parent. It does nothing if no
                                // element exists yet in this section or if the section or template
                                // is missing. It leaves pConfigurationElement unchanged, so the
                                // next node's parent is still found from the element before the
                                // insert.
                                case "insert":
                                    ConfigurationElement pParentElementWithInsert = pConfigurationElement as ConfigurationElement;
                                    if( pParentElementWithInsert != null )
                                    {
                                        Section pTemplateSection = _Configuration.GetSection("templateSection");
                                        if( pTemplateSection != null )
                                        {
                                            ConfigurationElement pTemplateElement = pTemplateSection.GetElement(nameAttribVal) as ConfigurationElement;
                                            if( pTemplateElement != null )
                                            {
                                                InsertFromTemplate(pParentConfigurationElement, pTemplateElement);
                                            }
                                        }
                                    }
                                    break;
                                #endregion
                                #region addElement
                                case "add":
                                    pConfigurationElement = CreateElementDefinition(typeAttribVal);
                                    pConfigurationElement.Parent = pParentConfigurationElement;
                                    pConfigurationElement.Depth = configXmlReader.Depth;
                                    ExtractElementDefinition(configXmlReader, pConfigurationElement);
                                    // The check uses the Name just filled in from the attributes,
                                    // so it must come after ExtractElementDefinition; a match is
                                    // only logged at Debug level and the element is still added.
                                    if (pParentConfigurationElement.ContainsElement(pConfigurationElement.Name))
                                    {                                        
                                        Log.Debug("Element " + nameAttribVal + " is already part of configuration but added again in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber );
                                    }
                                    _AddElementToParent(pParentConfigurationElement, pConfigurationElement);
                                    pParentConfigurationElement = pConfigurationElement;
                                    break;
                                #endregion
                                #region refineElement
                                // Overlays this node's attributes onto the existing child of that
                                // name; attributes it does not list keep their earlier values. The
                                // existing element keeps the Depth it was given when first
                                // created, and the parent walk compares that stored value for this
                                // node's children.
                                case "refine":
                                    if (pParentConfigurationElement.ContainsElement(nameAttribVal))
                                    {
                                        pConfigurationElement = pParentConfigurationElement.GetElement(nameAttribVal);
                                        ExtractElementDefinition(configXmlReader, pConfigurationElement);
                                        pParentConfigurationElement = pConfigurationElement;
                                    }
                                    else
                                    {
                                        Log.Debug("Element " + nameAttribVal + " is not defined before but refined in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
                                        // With no element to refine, one is built as in add but
                                        // appended through AddElement directly, so
                                        // InsertAtBeginning, InsertAfter and the other placement
                                        // settings are not applied.
                                        pConfigurationElement = CreateElementDefinition(typeAttribVal);
                                        pConfigurationElement.Parent = pParentConfigurationElement;
                                        pConfigurationElement.Depth = configXmlReader.Depth;
                                        ExtractElementDefinition(configXmlReader, pConfigurationElement);
                                        pParentConfigurationElement.AddElement(pConfigurationElement);                                      

                                        pParentConfigurationElement = pConfigurationElement;
                                    }
                                    break;
                                #endregion
                                #region removeElement
                                // Removes the computed parent's child of that name; if none exists
                                // the node is only logged at Debug level. Neither cursor is
                                // changed here.
                                case "remove":
                                    if (pParentConfigurationElement.ContainsElement(nameAttribVal))
                                    {
                                        pParentConfigurationElement.RemoveElement(nameAttribVal);
                                    }
                                    else
                                    {
                                        Log.Debug("Element " + nameAttribVal + " is not defined before but removed in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
                                    }
                                    break;
                                #endregion
                                // The element name itself is the type key: a node named foo is
                                // created from the foo entry of configurationElementTypeSection.
                                // The remaining steps match add.
                                default:
                                    pConfigurationElement = CreateElementDefinition(configXmlReader.Name);
                                    pConfigurationElement.Parent = pParentConfigurationElement;
                                    pConfigurationElement.Depth = configXmlReader.Depth;
                                    ExtractElementDefinition(configXmlReader, pConfigurationElement);
                                    if (pParentConfigurationElement.ContainsElement(pConfigurationElement.Name))
                                    {
                                        Log.Debug("Element " + nameAttribVal + " is already part of configuration but added again in " + configXmlReader.Filename + " at " + configXmlReader.LineNumber);
                                    }                                 
                                    _AddElementToParent(pParentConfigurationElement, pConfigurationElement);
                                    ElementDefinition pElementDefinition = pConfigurationElement as ElementDefinition;
                                    if(pElementDefinition != null )
                                    {
                                        // Only this branch records the element name as TypeOf; the
                                        // add and refine branches do not set it.
                                        pElementDefinition.TypeOf = configXmlReader.Name;
                                    }
                                    pParentConfigurationElement = pConfigurationElement;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error in one start element is logged and reading continues with the
                        // next node, so one bad element does not stop the section. Later parents
                        // are still found from pConfigurationElement as it stands.
                        Log.Error("Error in Reading Config XML:",ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by errors outside the per-node catch, such as those from Read. These end
                // parsing of this section, and the log gives the file, section name and line.
                Log.Error(String.Format("Parsing {0} on section {1} at line {2}", configXmlReader.Filename, Name , configXmlReader.LineNumber), ex);
            }
        }

        /// <summary>
        /// Adds this instance to the configuration when no section with its name exists, records
        /// the section element's depth and parses the following nodes with this instance as root.
        /// </summary>
        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            Section section = null;
            if (_Configuration.HasSection(Name))
            {
                section = _Configuration.GetSection(Name);
            }
            else
            {
                section = this;
                _Configuration.AddSection(section);
            }
            try
            {
                // The root's Depth is the section element's depth, so every child node is deeper
                // and the parent walk in Parse stops at this root.
                this.Depth = configXmlReader.Depth;
                configXmlReader.Read();

                Parse(this, configXmlReader);
            }
            catch (Exception ex)
            {
                Log.Error("Error while parsing section " + this.Name, ex);
            }
        }

        /// <summary>
        /// Empties each per-type property map and then the outer cache before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if( _TypePropertyDictionary != null )
                {
                    foreach (KeyValuePair<Type, Dictionary<string, PropertyInfo>> entry in _TypePropertyDictionary)
                    {
                        Dictionary<string, PropertyInfo> members = entry.Value;
                        if( members != null )
                        {
                            foreach( KeyValuePair<string, PropertyInfo> item in members)
                            {
                                PropertyInfo prop = item.Value;
                                if (prop != null)
                                    prop = null;
                            }
                            members.Clear();
                            members = null;
                        }
                    }
                    _TypePropertyDictionary.Clear();
                    // The cache field is null from here on, so attribute extraction must not run
                    // on a disposed section.
                    _TypePropertyDictionary = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
