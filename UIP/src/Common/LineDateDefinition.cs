/*
 * Line control that hides the unit and replaces the inherited TypeOf with "LineDate".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class LineDateDefinition : LineControlDefinition
    {
        public LineDateDefinition()
        {
            ShowUnit = false;
            TypeOf = "LineDate";
        }
    }
}
