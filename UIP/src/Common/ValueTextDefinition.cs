/*
 * Control definition with TypeOf "Text", shared with TextDefinition and LabelWithValueDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class ValueTextDefinition : ControlDefinition
    {
        public ValueTextDefinition()
        {
            TypeOf = "Text";
        }
    }
}
