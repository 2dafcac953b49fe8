/*
 * A Dictionary that XmlSerializer can read and write through IXmlSerializable. Each entry becomes
 * an item element holding key and value elements, each written by an XmlSerializer for its own
 * type. WriteXml emits only the items, because the caller writes the enclosing element, whereas
 * ReadXml consumes the enclosing element itself. Example:
 * <dictionary><item><key><string>a</string></key><value><int>1</int></value></item></dictionary>.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using UIP.Util;
namespace UIP.Common
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>: Dictionary<TKey,TValue>, IXmlSerializable
    {
        public SerializableDictionary()
            : base()
        { }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        { }
        
        /// <summary>
        /// Returning null from GetSchema is what IXmlSerializable implementations are expected to
        /// do.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// An empty element such as &lt;dictionary/&gt; is consumed by a single Read and leaves the
        /// dictionary unchanged. Otherwise items are read until the closing tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Guard.ArgumentNotNull(reader, "reader");

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // A repeated key keeps its last value instead of making Add throw
                // ArgumentException.
                if (this.ContainsKey(key) == true)
                    this[key] = value;
                else
                    this.Add(key, value);

                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next item or the closing tag.
                reader.MoveToContent();
            }
            try
            {
                // A failure reading the closing tag is logged and not rethrown, so the entries
                // read so far are kept.
                reader.ReadEndElement();
            }
            catch (Exception exception)
            {
                Log.Error("Problem Reading XML :", exception);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            Guard.ArgumentNotNull(writer, "writer");
            
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Entries are written in the dictionary's enumeration order; ReadXml does not rely on
            // that order.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
