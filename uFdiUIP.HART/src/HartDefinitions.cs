using System;
using UIP.Common;
using UIP.Configuration;

namespace uFdiUIP.HART
{
    /// <summary>
    /// A HART command from the commandSection: its number, its operation ("Read" or "Write",
    /// the description of an Operations member), its type (a typeSection entry naming the
    /// command class) and, as children, its transactions (each with a Request and/or a Reply)
    /// and its status groups of response codes.
    /// </summary>
    [Serializable]
    public class HartCommandDefinition : uFdiUIP.Core.Configuration.ConfigurationElement
    {
        public HartCommandDefinition()
        {
            CommandStatus = new ErrorCollection();
        }

        [ConfigXMLField("number")]
        public string Number { get; set; }

        [ConfigXMLField("operation")]
        public string Operation { get; set; }

        /// <summary>
        /// The response codes the status groups describe: Code, Classification ("Warning" for a
        /// code the command still succeeds with) and MessageID (the text reported).
        /// </summary>
        public ErrorCollection CommandStatus { get; private set; }
    }

    /// <summary>
    /// One field of a HART request or reply: the item it carries (name, which must also be a
    /// variable giving its data type and length), its byte Position in the data (after the two
    /// status bytes of a reply), and for a request field that is no item, its constant Value.
    /// </summary>
    [Serializable]
    public class HartParamDefinition : uFdiUIP.Core.Configuration.ConfigurationElement
    {
        [ConfigXMLField("position")]
        public int Position { get; set; }

        [ConfigXMLField("bitmask")]
        public int Bitmask { get; set; }

        [ConfigXMLField("shiftLeft")]
        public int ShiftLeft { get; set; }

        [ConfigXMLField("shiftRight")]
        public int ShiftRight { get; set; }

        [ConfigXMLField("bitPosition")]
        public int BitPosition { get; set; }

        [ConfigXMLField("processItemName")]
        public string ProcessItemName { get; set; }

        /// <summary>
        /// Makes the command that carries this field the preferred one for its item.
        /// </summary>
        [ConfigXMLField("priority")]
        public string Priority { get; set; }
    }

    /// <summary>
    /// The device configuration change counter: the item name and how often, in seconds, it is
    /// checked (0 means every 5 minutes).
    /// </summary>
    [Serializable]
    public class ConfigChangeParameter : uFdiUIP.Core.Configuration.ConfigurationElement
    {
        [ConfigXMLField("monitorInterval")]
        public int MonitorInterval { get; set; }
    }
}
