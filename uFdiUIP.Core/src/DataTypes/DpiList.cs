using System.Collections.Generic;

namespace uFdiUIP.DataTypes
{
    /// <summary>
    /// The list type of the uFdiUIP requests and results.
    /// </summary>
    public class DpiList<T> : List<T>
    {
        public DpiList()
        {
        }

        public DpiList(IEnumerable<T> items)
            : base(items)
        {
        }
    }
}
