/*
 * Adds nothing to ElementDefinition; it exists only as a distinct serializable type.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class CommandStatusDefinition : UIP.Configuration.ElementDefinition
    {
        public CommandStatusDefinition()
        {
        }
    }
}
