/*
 * Serializable control definition adding no members to ControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class ListBoxDefinition : ControlDefinition
    {
        public ListBoxDefinition()
        {
        }
    }
}
