/*
 * Carries the outcome of an operation on one item. It extends Item with a Result that raises a
 * change notification, a status code and diagnostic text. ItemResultCollection indexes such
 * results by item name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using UIP.Common;

namespace UIP.Data
{
    /// <summary>
    /// Summary description for ItemResult.
    /// </summary>
    public class ItemResult : Item
    {
        private object _result = null;
        public object Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                // Only Result raises a notification. StatusCode and DiagnosticInfo change
                // silently.
                OnPropertyChanged(@"Result");
            }
        }

        #region Constructors

        /// <summary>
        /// Constructs an empty ItemResult.
        /// </summary>
        public ItemResult() : base()
        { }

        public ItemResult(ItemIdentifier item)
            : base(item)
        { }

        public ItemResult(ItemIdentifier item, int statusCode)
            : base(item)
        {
            // The int is cast without a range check, so any number is stored as a status.
            StatusCode = (FDAStatusCode)statusCode;
        }


        public ItemResult(Item item) : base(item)
        { }

        public ItemResult(Item item, int statusCode)
            : base(item)
        {
            StatusCode = (FDAStatusCode)statusCode;
        }

        /// <summary>
        /// Copies the status and diagnostics but not Result. A null source leaves both at their
        /// defaults.
        /// </summary>
        public ItemResult(ItemResult item)
            : base(item)
        {
            if (item != null)
            {
                m_StatusCode = item.StatusCode;
                DiagnosticInfo = item.DiagnosticInfo;
            }
        }

        #endregion

        #region Public Methods

        private string m_DiagnosticInfo = null;
        public string DiagnosticInfo
        {
            get
            {
                return m_DiagnosticInfo;
            }
            set
            {
                m_DiagnosticInfo = value;
            }
        }

        private FDAStatusCode m_StatusCode;

        public FDAStatusCode StatusCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }

        #endregion
    }

    /// <summary>
    /// Keyed by Name, so adding a second result with an existing name throws ArgumentException. A
    /// renamed result keeps its old key until the collection is rebuilt.
    /// </summary>
    public class ItemResultCollection : KeyedCollection<string, ItemResult>
    {
        protected override string GetKeyForItem(ItemResult item)
        {
            return item.Name;
        }

        public override string ToString()
        {
            // Lists one name per line, in insertion order, ending with a trailing newline.
            StringBuilder str = new StringBuilder();
            foreach(ItemResult result in this)
            {
                str.Append(result.Name);
                str.AppendLine();
            }

            return str.ToString();
        }
        public Item[] ToArray()
        {
            // Copies the results into a new array typed as Item, so changing the array doesn't
            // affect the collection.
            return new List<Item>(this).ToArray();
        }
    }
}
