/*
 * Marks a property with the XML attribute name that SmartParserSection compares, case-sensitively,
 * when copying attribute values onto that property.
 */
using System;

namespace UIP.Configuration
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ConfigXMLFieldAttribute :Attribute
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public ConfigXMLFieldAttribute(string name)
        {
            this._Name = name;
        }
    }
}
