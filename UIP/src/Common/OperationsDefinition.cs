/*
 * Serializable subclass of VariableDefinition that adds no members.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class OperationsDefinition : VariableDefinition
    {
        public OperationsDefinition()
        {
        }
    }
}
