/*
 * Serializable grid control definition that starts 800 wide and 200 high, placed at left 0, top 0.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class GridControlDefinition : ControlDefinition
    {
        public GridControlDefinition()
        {
            _Height = 200;
            _Width = 800;
            _left = 0;
            _top = 0;
        }
    }
}
