/*
 * A table control definition with only the ControlDefinition fields; GroupBoxTableDefinition
 * builds on it.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class TableDefinition : ControlDefinition
    {
    }
}
