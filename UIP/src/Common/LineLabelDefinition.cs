/*
 * Line control that shows the unit and replaces the inherited TypeOf with "LineLabel".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LineLabelDefinition:LineControlDefinition
    {
        public LineLabelDefinition()
        {
            ShowUnit = true;
            TypeOf = "LineLabel";
        }
    }
}
