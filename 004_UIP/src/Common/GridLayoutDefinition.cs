using System;

namespace UIP.Common
{
    /// <summary>
    /// Grid layout container with no fields beyond ContainerDefinition.
    /// </summary>
    [Serializable]
    public class GridLayoutDefinition : ContainerDefinition
    {
        public GridLayoutDefinition()
        {
        }
    }
}
