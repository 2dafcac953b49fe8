/*
 * Serializable control definition whose constructor sets TypeOf to "Date".
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class DateDefinition:ControlDefinition
    {
       public DateDefinition()
        {
            TypeOf = "Date";
        }
    }
}
