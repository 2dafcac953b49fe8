/*
 * Serializable subclass of LineControlDefinition that adds no members.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class GridSpliterDefinition : LineControlDefinition
    {
        public GridSpliterDefinition()
        {
        }
    }
}
