/*
 * Line control that shows the unit and keeps TypeOf "LineControl" from its base constructor.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LineTextDefinition : LineControlDefinition
    {
        public LineTextDefinition()
        {
            ShowUnit = true;
         }
    }
}
