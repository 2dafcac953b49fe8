/*
 * A table row control definition that adds no fields to ControlDefinition.
 */
using System;

namespace UIP.Common
{
    [System.Serializable]
    public class TableRowDefinition : ControlDefinition
    {
    }
}
