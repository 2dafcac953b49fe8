using System;
using System.Xml.Serialization;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// This class is used for parsing data item order definitions. Order contains the sequence in which data items shoud be read when reading all items in a 
    /// device. For e.g. Key-press Order, Voltage measurements order etc
    /// </summary>
    [Serializable]
    public class UpDownItemOrderDefinition : ElementDefinition
    {
         /// <summary>
         /// Upload order 
         /// </summary>
        [ConfigXMLField("uploadOrder")]
        public Int32 UploadOrder { get; set; }
        /// <summary>
        /// download order
        /// </summary>
        [ConfigXMLField("downloadOrder")]
        public Int32 DownloadOrder { get; set; }
    }
}
