/*
 * Serializable widget definition adding no members to WidgetDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]

    public class DDCWidgetDefinition : WidgetDefinition
    {
        public DDCWidgetDefinition()
        {
        }
    }


}
