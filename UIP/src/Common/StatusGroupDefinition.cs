/*
 * A status group widget definition that adds nothing to WidgetDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class StatusGroupDefinition : WidgetDefinition
    {
    }
}
