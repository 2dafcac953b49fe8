using Fdi.DeviceAccess;

namespace UIP.FDI
{
    /// <summary>
    /// This class is used to read the content and status values at the client side
    /// </summary>
    public class ClientSideItem
    {
        #region Member Variables

        /// <summary>
        /// Plain backing fields with no validation: any name, path, status or value, including
        /// null, is stored as given.
        /// </summary>
        private string _Name;
        private string _ItemPath;
        private StatusCode _StatusCode;
        private object _Value;

        #endregion
        #region Properties

        /// <summary>
        /// Gets/Sets the Name of the item
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        /// <summary>
        /// Gets/Sets the ItemPath of the item
        /// </summary>
        public string ItemPath
        {
            get
            {
                return _ItemPath;
            }
            set
            {
                _ItemPath = value;
            }
        }
        /// <summary>
        /// Gets/Sets the Value of the item
        /// </summary>
        public object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
        /// <summary>
        /// Gets/Sets the StatusCode of the item
        /// </summary>
        public StatusCode StatusCode
        {
            get
            {
                return _StatusCode;
            }
            set
            {
                _StatusCode = value;
            }
        }
        /// <summary>
        /// Gets/Sets the DataType of the item
        /// </summary>
        public string DataType
        {
            get;
            set;
        }
        #endregion
        #region CTOR

        /// <summary>
        /// This constructor creates an empty object.
        /// </summary>
        public ClientSideItem()
        {
        }
        /// <summary>
        /// This constructor creates an object with the specified Name.
        /// </summary>
        /// <param name="name">Item name</param>
        public ClientSideItem(string name)
        {
            Name = name;
        }
        /// <summary>
        /// This constructor creates an object with the specified Name and ItemPath.
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="itemPath">Item path</param>
        public ClientSideItem(string name, string itemPath)
        {
            Name = name;
            ItemPath = itemPath;
        }
        /// <summary>
        /// This constructor creates an object with the specified Name, ItemPath and Value.
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="itemPath">Item path</param>
        /// <param name="value">value</param>
        public ClientSideItem(string name, string itemPath, object value)
        {
            Name = name;
            ItemPath = itemPath;
            Value = value;
        }
        /// <summary>
        /// This constructor creates an object with the specified Name, ItemPath, Value and DataType.
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="itemPath">Item path</param>
        /// <param name="value">value</param>
        /// <param name="dataType">Item Data Type</param>
        public ClientSideItem(string name, string itemPath, object value, string dataType)
        {
            // Only this overload and the copy constructor set DataType; the shorter constructors
            // leave it null.
            Name = name;
            ItemPath = itemPath;
            Value = value;
            DataType = dataType;
        }
        /// <summary>
        /// This constructor copies the content of the source item identifier into it
        /// </summary>
        /// <param name="itemID">The source item identifier</param>
        public ClientSideItem(ClientSideItem itemID)
        {
            // A null source is accepted and leaves every member at its default, so callers get an
            // empty item instead of an exception.
            if (itemID != null)
            {
                ItemPath = itemID.ItemPath;
                Name = itemID.Name;
                Value = itemID.Value;
                StatusCode = itemID.StatusCode;
                DataType = itemID.DataType;
            }
        }
        #endregion
    }
}
