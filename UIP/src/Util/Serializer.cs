/*
 * Converts objects of type T to and from XML text with XmlSerializer, using UTF-8 in both
 * directions. SerializeObject writes into a memory stream and decodes its bytes, and returns null
 * on any failure, while DeserializeObject reads the string back and lets its exceptions reach the
 * caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace UIP.Util
{
    /// <summary>
    /// Class responsible for serializing XML configuration and data
    /// </summary>
    /// <typeparam name="T">Type Paramater</typeparam>	
    public class Serializer<T>
    {
        #region Public Methods

        /// <summary>
        /// Serialize Xml
        /// </summary>
        /// <param name="objectToSerialize">objectToSerialize</param>
        /// <returns>Returns a string having the Serialized Configuration</returns>
        public static string SerializeObject(T objectToSerialize)
        {
            // Every exception raised while building or writing is caught below, so a null result
            // is the only sign that serializing failed.
            try
            {
                string text = null;
                MemoryStream serializationStream = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                XmlTextWriter textWriter = new XmlTextWriter(serializationStream, Encoding.UTF8);
                serializer.Serialize(textWriter, objectToSerialize);
                serializationStream = (MemoryStream)textWriter.BaseStream;
                // The base stream is the memory stream handed to the writer, and its bytes are
                // decoded as UTF-8 to form the returned text.
                text = Encoding.UTF8.GetString(serializationStream.ToArray());
                return text;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Deserialize Xml
        /// </summary>
        /// <param name="pXmlizedString">pXmlizedString</param>
        /// <returns>Returns the Deserialized Configuration.</returns>
        public static T DeserializeObject(string pXmlizedString)
        {
            // A null string throws ArgumentNullException here, while malformed XML fails later
            // inside Deserialize.
            Guard.ArgumentNotNull(pXmlizedString, "pXmlizedString");
        
            XmlSerializer xs = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream(new UTF8Encoding().GetBytes(pXmlizedString));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // A DOCTYPE in the input makes the reader throw, and with no resolver no external
            // resource is fetched while reading.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            return (T)xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
        }

        #endregion
    }
}
