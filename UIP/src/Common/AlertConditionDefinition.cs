/*
 * An alert condition that has every AlertDefinition field and adds nothing of its own.
 */
using System;

namespace UIP.Common
{
    [System.Serializable]
    public class AlertConditionDefinition : AlertDefinition
    {

    }
}
