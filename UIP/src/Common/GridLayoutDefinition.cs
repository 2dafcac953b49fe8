using System;

namespace UIP.Common
{
    /// <summary>
    /// Grid layout container with no fields beyond ControlContainerDefinition.
    /// </summary>
    [Serializable]
    public class GridLayoutDefinition : ControlContainerDefinition
    {
        public GridLayoutDefinition()
        {
        }
    }
}
