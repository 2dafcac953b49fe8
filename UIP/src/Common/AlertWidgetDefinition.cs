/*
 * Serializable widget definition that adds nothing to WidgetDefinition; only its type differs.
 */
using System;

namespace UIP.Common
{
    [Serializable]

    public class AlertWidgetDefinition : WidgetDefinition
    {
        public AlertWidgetDefinition()
        {
        }
    }
}
