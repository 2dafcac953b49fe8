/*
 * Control definition whose TypeOf is "Text", the same value TextDefinition and ValueTextDefinition
 * set.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LabelWithValueDefinition: ControlDefinition
    {
        public LabelWithValueDefinition()
        {
            TypeOf = "Text";
        }
    }
}
