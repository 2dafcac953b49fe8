using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// ColorStateControlDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines a ColorStateControlDefinition that defines a ColorState control.</para>
    /// </remarks>
    /// <seealso href="UIP.Configuration.ElementDefinition">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class ColorStateControlDefinition : ControlDefinition
    {
        /// <summary>
        /// DefaultState is a plain string held as written; it starts null unless assigned.
        /// </summary>
        [ConfigXMLField("defaultState")]
        public string DefaultState { get; set; }
    }
}
