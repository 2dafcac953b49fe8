/*
 * Row definition with a default height, an enable condition and its children exposed as columns.
 */
using System;
using System.Collections.Generic;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class RowDefinition : ElementDefinition
    {
        public RowDefinition()
        {
            // Sets the inherited height backing field to 500.
            _Height = 500;
        }

        /// <summary>
        /// Builds a new list on each read, so adding to the result leaves Children unchanged.
        /// </summary>
        public List<ColumnDefinition> Columns
        {
            get
            {
                List<ColumnDefinition> result = new List<ColumnDefinition>();
                // The foreach casts every child to ColumnDefinition, so a child of any other type
                // throws InvalidCastException.
                foreach (ColumnDefinition element in Children)
                {
                    result.Add(element);
                }
                return result;
            }
        }

        [ConfigXMLField("enableIf")]
        public string EnableIf
        {
            get { return _enableIf; }
            set { _enableIf = value; }
        }
        /// <summary>
        /// Empty rather than null when no condition is given.
        /// </summary>
        string _enableIf = string.Empty;
    }
}
