/*
 * A dashboard control group that reuses MenuGroupDefinition and adds no fields.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class DashBoardControlGroupDefinition : MenuGroupDefinition
    {
    }
}
