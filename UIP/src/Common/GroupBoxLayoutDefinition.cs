/*
 * Serializable container definition for a group box that starts 1000 wide and 200 high, placed at
 * left 0, top 0.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class GroupBoxLayoutDefinition:ControlContainerDefinition
    {
        public GroupBoxLayoutDefinition()
        {
            _Height = 200;
            _Width = 1000;
            _left = 0;
            _top = 0;
        }
    }
}
