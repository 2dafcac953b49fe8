using System;

namespace UIP.Common
{
    [System.Serializable]
    public class TableLayoutDefinition : ControlDefinition
    {
        public TableLayoutDefinition()
        {
            // Column reordering stays off unless canUserReorderColumns is set true; this matches
            // the bool default.
            CanUserReorderColumns = false;
        }

        /// <summary>
        /// CanUserReorderColumns
        /// </summary>
        /// <value type="bool">
        /// <para>To allow user to reorder the columns.</para>
        /// </value>
        [Configuration.ConfigXMLField("canUserReorderColumns")]
        public bool CanUserReorderColumns
        {
            get;
            set;
        }
    }
}
