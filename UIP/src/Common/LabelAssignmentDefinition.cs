/*
 * Serializable widget definition whose constructor sets TypeOf to "LineText".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LabelAssignmentDefinition:WidgetDefinition
    {
        public LabelAssignmentDefinition()
        {
            TypeOf = "LineText";
        }
    }
}
