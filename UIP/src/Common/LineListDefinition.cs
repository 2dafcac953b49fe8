/*
 * Serializable subclass of LineControlDefinition that adds no members.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LineListDefinition : LineControlDefinition
    {
        public LineListDefinition()
        {
        }
    }
}
