/*
 * Serializable control definition whose constructor sets TypeOf to "Text".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class TextDefinition:ControlDefinition
    {
        public TextDefinition()
        {
            TypeOf = "Text";
        }
    }
}
