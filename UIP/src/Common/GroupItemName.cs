using System;

namespace UIP.Common
{
    /// <summary>
    /// One entry of a tag group (Group.ItemList): the item's name and its display label.
    /// </summary>
    [Serializable]
    public class GroupItemName
    {
        public GroupItemName(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public string Name { get; set; }

        public string Label { get; set; }
    }
}
