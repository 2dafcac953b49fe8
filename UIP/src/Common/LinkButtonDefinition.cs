/*
 * Button definition that adds a shortcut key string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class LinkButtonDefinition : ButtonDefinition
    {
        public LinkButtonDefinition()
        {
            // Sets the inherited TypeOf to "LinkButton" after ButtonDefinition's constructor has
            // applied its own defaults.
            TypeOf = "LinkButton";
        }

        [ConfigXMLField("shortCutKey")]
        public string ShortCutKey { get; set; }
    }
}
