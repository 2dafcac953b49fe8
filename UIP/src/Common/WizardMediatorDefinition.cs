/*
 * A wizard mediator definition that has only the VariableDefinition fields.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WizardMediatorDefinition : VariableDefinition
    {

    }

}
