/*
 * Base of LineDate, LineLabel and LineText definitions, which sets TypeOf to "LineControl" unless
 * a subclass constructor overrides it.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LineControlDefinition:ControlDefinition
    {
        public LineControlDefinition()
        {
            TypeOf = "LineControl";
        }
    }
}
