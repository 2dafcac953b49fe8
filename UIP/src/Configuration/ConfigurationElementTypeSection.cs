/*
 * Reads the "add" entries of a type-definition section and turns each one whose typeof attribute
 * is "type" into an ElementTypeDefinition. Attributes are copied onto its properties by matching
 * ConfigXMLField names, and the named type is loaded. The XML nesting depth then decides which
 * earlier definition, or the section itself, becomes its parent. Process registers the section
 * with the configuration before any items are read.
 */
using System;
using UIP.Util;

namespace UIP.Configuration
{
	public class ConfigurationElementTypeSection : Section
	{
		public ConfigurationElementTypeSection(string name, IConfiguration configuration)
			: base(name, configuration)
		{
		}

		void ProcessDataItems(IConfigurationElement parentConfigElement, ConfigXmlReader configXmlReader)
		{
			// Guard clause
			Guard.ArgumentNotNull(parentConfigElement, "parentConfigElement");
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

			while (configXmlReader.Read())
			{
				if (configXmlReader.IsStartElement() && (configXmlReader.Name == "add"))
				{
					string typeOf = configXmlReader.GetAttribute("typeof");
					ElementTypeDefinition typeDefinition = null;
					if(typeOf == "type")
					{
						typeDefinition = new ElementTypeDefinition();
					}
					if (typeDefinition == null)
						continue;
					typeDefinition.Parent = parentConfigElement;
					Type t = typeDefinition.GetType();
					var properties = t.GetProperties();
					foreach (System.Reflection.PropertyInfo property in properties)
					{
						object[] attrs = property.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false);
						var attr = attrs as ConfigXMLFieldAttribute[];
						if (attr != null && attr.Length > 0)
						{
							string attrName = attr[0].Name;
							string val = configXmlReader.GetAttribute(attrName);
							// A missing or empty attribute leaves the property at its default.
							// Values are converted with the invariant culture, so "1.5" parses the
							// same way on every locale.
							if (!String.IsNullOrEmpty(val))
							{
								property.SetValue(typeDefinition, Convert.ChangeType(val, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
							}
						}
					}
					try
					{
						typeDefinition.TargetType = TypeLoader.LoadType(typeDefinition.Type);
					}
					catch (Exception ex)
					{
                        // A type that fails to load is logged, and the definition is still added
                        // with TargetType left unset.
                        Log.Error("Error while loading the type " + typeDefinition.Type, ex);
					}

					typeDefinition.Depth = configXmlReader.Depth;
					// Walks up the chain until it reaches a node shallower than the new entry.
					// Example: with the section at depth 1, A at 2, nested B at 3 and sibling C at
					// 2, B hangs under A, and C climbs from B past A to the section.
					while (parentConfigElement != null && parentConfigElement.Depth >= typeDefinition.Depth)
						parentConfigElement = parentConfigElement.Parent;
					// Because the old entry is removed first, AddElement sees no duplicate, and
					// the replaced definition's children are not carried over.
					if (parentConfigElement.ContainsElement(typeDefinition.Name))
					{
						parentConfigElement.RemoveElement(typeDefinition.Name);
					}
					parentConfigElement.AddElement(typeDefinition);
					// The new definition becomes the starting point for the next entry's parent
					// search.
					parentConfigElement = typeDefinition;
				}
			}
		}

		public override void Process(ConfigXmlReader configXmlReader)
		{
			Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
			Section section = null;
			if(_Configuration.HasSection(this.Name))
			{
				section = _Configuration.GetSection(this.Name);
			}
			else
			{
				section = this;
				_Configuration.AddSection(section);
			}
			// Using the reader's current depth makes top-level add entries, which sit one level
			// deeper, attach directly to this section.
			Depth = configXmlReader.Depth;
			ProcessDataItems(this, configXmlReader);
		}
	}
}
