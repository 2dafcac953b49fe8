/*
 * A list of DiagnosticInfo that can be made from an array, either implicitly or through
 * ToDiagnosticInfoCollection, and can be cloned into a new list.
 */
using System;
using System.Collections.Generic;
using UIP.Util;
namespace UIP.Common
{
    public class DiagnosticInfoCollection : List<DiagnosticInfo>, ICloneable
    {
        #region Contructors
        public DiagnosticInfoCollection() { }

        public DiagnosticInfoCollection(IEnumerable<DiagnosticInfo> collection)
            : base(collection) { }

        public DiagnosticInfoCollection(int capacity)
            : base(capacity) { }
        #endregion

        #region Type conversion
        public static implicit operator DiagnosticInfoCollection(DiagnosticInfo[] values)
        {
            Guard.ArgumentNotNull(values, "values");
            return ToDiagnosticInfoCollection(values);
        }

        public static DiagnosticInfoCollection ToDiagnosticInfoCollection(DiagnosticInfo[] values)
        {
            Guard.ArgumentNotNull(values, "values");
            if (values != null)
                return new DiagnosticInfoCollection(values);

            return new DiagnosticInfoCollection();
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies into a new list, so adding or removing items in the clone leaves this one
        /// unchanged; both lists hold the same elements.
        /// </summary>
        public object Clone()
        {
            return new DiagnosticInfoCollection(this);
        }

        #endregion
    }
}
