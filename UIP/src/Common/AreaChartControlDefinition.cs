/*
 * Serializable chart control that adds no members; only its type sets it apart from
 * ControlDefinition.
 */
using System;
namespace UIP.Common
{
    [Serializable]
    public class AreaChartControlDefinition : ControlDefinition
    {
        public AreaChartControlDefinition()
        {
        }
    }
}
