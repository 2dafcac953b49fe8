/*
 * A wizard mediators definition that adds nothing to VariableDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WizardMediatorsDefinition : VariableDefinition
    {
    }
}
