/*
 * Models one node of a configuration tree: settings filled from XML attributes, plus a list of
 * child nodes keyed by name. The methods here add, replace, insert and remove children, and each
 * one marks a cached read-only copy as stale, so GetChildren rebuilds that copy on its next call.
 * When OrderByIndex is set, GetChildren instead returns a fresh collection sorted by ElementIndex
 * rather than the stored order. Equality and hashing use only Name, which matches how the child
 * collection is keyed, and Dispose tears down the whole subtree below this node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIP.Util;

namespace UIP.Configuration
{
	[Serializable]
	public class ConfigurationElement : IConfigurationElement, IDisposable
	{
        [ConfigXMLField("name")]
        public string Name
        {
            get;
            set;
        }
        [ConfigXMLField("includeIf")]
        public string IncludeIf
        {
            get;
            set;
        }
        [ConfigXMLField("launchModeIf")]
        public string LaunchModeIf
        {
            get;
            set;
        }
        [ConfigXMLField("privilegeIf")]
        public string PrivilegeIf
        {
            get;
            set;
        }

		/// <summary>
		/// Every mutating method sets this flag; GetChildren rebuilds _ReadOnlyCollection only when
		/// the flag is true or the copy is missing.
		/// </summary>
		[NonSerialized]
		bool _ReadCollectionDirty;
		[NonSerialized]
		ReadOnlyObservableConfigurationElementCollection _ReadOnlyCollection;
		/// <summary>
		/// Children are keyed by element Name, so two children with the same name cannot coexist
		/// here.
		/// </summary>
		ConfigurationElementCollection _Children;

		public ConfigurationElementCollection Children
		{
			get
			{
				return GetChildren();
			}
		}

        [NonSerialized]
		IConfigurationElement _Parent;
		public IConfigurationElement Parent
		{
			get
			{
				return _Parent;
			}
			set
			{
				_Parent = value;
			}
		}

        public int Depth { get; set; }

		bool _IsDefault;

		[ConfigXMLField("typeof")]
		public string TypeOf { get; set; }

		[ConfigXMLField("insertBefore")]
		public string InsertBefore { get; set; }

		[ConfigXMLField("insertAfter")]
		public string InsertAfter { get; set; }

		[ConfigXMLField("insertAtBeginning")]
		public bool InsertAtBeginning { get; set; }

		[ConfigXMLField("insertAtEnd")]
		public bool InsertAtEnd { get; set; }

		[ConfigXMLField("orderByIndex")]
		public bool OrderByIndex { get; set; }

		[ConfigXMLField("elementIndex")]
		public int ElementIndex { get; set; }

		[ConfigXMLField("label")]
		public string Label { get; set; }

		[ConfigXMLField("isDefault")]
		public bool IsDefault
		{
			get
			{
				return _IsDefault;
			}
			set
			{
				_IsDefault = value;
			}
		}

		public ConfigurationElement()
		{
			InsertAfter = String.Empty;
			InsertBefore = String.Empty;
			InsertAtBeginning = false;
			InsertAtEnd = false;
			OrderByIndex = false;
			// A value of -1 marks an element with no index from the XML; under OrderByIndex such
			// elements sort ahead of any indexed sibling.
			ElementIndex = -1;
            _Children = new ConfigurationElementCollection();
		}

		public ConfigurationElement(string elementName)
            : this()
		{
			Guard.StringNotNullOrEmpty(elementName, "elementName");
			Name = elementName;
			OrderByIndex = false;
			ElementIndex = -1;
		}

		public void RemoveElement(int position)
		{
			_Children.RemoveAt(position);
			_ReadCollectionDirty = true;
		}

		public virtual ConfigurationElementCollection GetChildren()
		{
			// In the unordered case, the cached read-only snapshot is refreshed but the live
			// _Children is returned, so callers that add to the result do not set the dirty flag.
			if (!OrderByIndex)
			{
				if (_ReadCollectionDirty || _ReadOnlyCollection == null)
				{
					_ReadOnlyCollection = ReadOnlyObservableConfigurationElementCollection.ToReadOnlyCollection(this._Children);
					_ReadCollectionDirty = false;
				}

				return _Children;
			}
			else
				return GetOrderedChildrenCollection();
		}

		protected virtual ConfigurationElementCollection GetOrderedChildrenCollection()
		{
            // OrderBy is stable, so ties keep their insertion order: children A(2), B(-1), C(2)
            // come back as B, A, C. The result is a new collection on each call, so changes to it
            // do not reach this element.
            var orderedList = _Children.OrderBy(item => item.ElementIndex);
            ConfigurationElementCollection orderedChildren = new ConfigurationElementCollection();
            foreach (IConfigurationElement orderedItem in orderedList)
            {
                orderedChildren.Add(orderedItem);
            }
            return orderedChildren;
		}

		public IConfigurationElement GetElement(string elementName)
		{
			Guard.StringNotNullOrEmpty(elementName, "elementName");
			IConfigurationElement ret = null;
			// Returns null instead of throwing when no child has that name.
			if (_Children != null && _Children.Contains(elementName))
			{
				ret = _Children[elementName];
			}
			return ret;
		}

		public bool ContainsElement(string elementName)
		{
			Guard.StringNotNullOrEmpty(elementName, "elementName");
			return _Children.Contains(elementName);
		}

		public void RemoveElement(string elementName)
		{
			Guard.StringNotNullOrEmpty(elementName, "elementName");
			if (this.ContainsElement(elementName))
			{
				IConfigurationElement configurationElement = _Children[elementName];
				RemoveElement(configurationElement);
			}
		}

		public void RemoveElement(IConfigurationElement configurationElement)
		{
			Guard.ArgumentNotNull(configurationElement, "configurationElement");
			if (ContainsElement(configurationElement.Name))
			{
				_Children.Remove(configurationElement.Name);
				_ReadCollectionDirty = true;
			}
		}

		public int GetElementCount()
		{
			return _Children.Count;
		}

		public void AddElement(IConfigurationElement configurationElement)
		{
			Guard.ArgumentNotNull(configurationElement, "configurationElement");
			_ReadCollectionDirty = true;
			// Adding a name that already exists replaces the old child. The newcomer takes over
			// the old child's own children list, so the subtree beneath the replaced element
			// survives, and the newcomer's previous children are dropped.
			if (_Children.Contains(configurationElement.Name))
			{
				IConfigurationElement oldconfigurationElement = _Children[configurationElement.Name];
				RemoveElement(configurationElement);
				if (configurationElement is ConfigurationElement && oldconfigurationElement is ConfigurationElement)
				{
					ConfigurationElement inssertedElement = (configurationElement as ConfigurationElement);
					ConfigurationElement oldElement = (oldconfigurationElement as ConfigurationElement);
					inssertedElement._Children = oldElement._Children;
				}
			}
			_Children.Add(configurationElement);
		}

		public void InsertElement(int index, IConfigurationElement configElement)
		{
          _ReadCollectionDirty = true;
		  // Unlike AddElement, this does no same-name check, so inserting a duplicate name throws
		  // from the keyed collection.
		  _Children.Insert(index, configElement);
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override int GetHashCode()
		{
			return this.Name.GetHashCode ();
		}

		public override bool Equals(object obj)
		{
			// An element without a name never equals anything, not even itself.
			if (this.Name == null) return false;
			var e = obj as ConfigurationElement;
			if (e == null) return false;
			return this.Name.Equals(e.Name);
		}

        public virtual void Initialize()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the children collection disposes each child element in turn, so
                // disposal cascades down the whole tree.
                if (_Children != null)
                {
                    _Children.Dispose();
                    _Children = null;
                }

                if (_ReadOnlyCollection != null)
                {
                    _ReadOnlyCollection.Dispose();
                    _ReadOnlyCollection = null;
                }
            }
        }
	}
}
