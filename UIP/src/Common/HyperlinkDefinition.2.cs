/*
 * Hyperlink definition with command name, shortcut key, launcher and action strings.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]

    public class HyperlinkDefinition : ControlDefinition
    {
        [ConfigXMLField("commandName")]
        public string CommandName { get; set; }

        [ConfigXMLField("shortCutKey")]
        public string ShortCutKey { get; set; }

        [ConfigXMLField("launcher")]
        public string Launcher { get; set; }

        /// <summary>
        /// Plain auto-property override, so unlike ButtonDefinition there is no fallback to Name
        /// when unset.
        /// </summary>
        [ConfigXMLField("action")]
        public override string Action { get; set; }

    }
}
