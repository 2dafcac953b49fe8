/*
 * Control definition that shows the unit and sets TypeOf to "TextUnit".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class TextUnitDefinition : ControlDefinition
    {
        public TextUnitDefinition()
        {
            ShowUnit = true;
            TypeOf = "TextUnit";
        }
    }
}
