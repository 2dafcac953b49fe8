using System.ComponentModel;
using UIP.Client;
using UIP.Common;
using UIP.Core;
using UIP.Localization;
using UIP.Network;

namespace UIP.Data
{
    /// <summary>
    /// Base for bindable parameter items. It holds the device and user values, raises change
    /// events, and derives Status from the hot, invalid and dynamic flags.
    /// </summary>
    public abstract class DataItemBase : UIPBase
    {
        #region member variables
        protected IDevice _Device;

        protected IResourceProvider _ResourceProvider { get { return _Device.ResourceProvider; } }

        private DataItemEventArgs.DataItemValueChangedEventDelegate _UserChangedDataItem;
        private DataItemEventArgs.DataItemValueChangedEventDelegate _DeviceValueChanged;
        private DataItemEventArgs.DataItemReadEventDelegate _ReadCompleted;

        protected object _DeviceValue;
        protected object _UserValue;

        private IOStatus _Status = IOStatus.Good;
        protected bool _IsChecked;
        protected bool _IsVisible = true;
        protected bool _IsHot, _IsEnabled = true;
        protected bool _TextChangeNotify;
        private bool _isHighlight = false;
        private string _label = string.Empty;
        protected bool _IsInvalidData = false;

        protected bool _IsDynamicData = false;

        #endregion

        public event DataItemEventArgs.DataItemValueChangedEventDelegate UserChangedDataItem
        {
            add { _UserChangedDataItem += value; }
            remove { _UserChangedDataItem -= value; }
        }

        public event DataItemEventArgs.DataItemValueChangedEventDelegate DeviceValueChanged
        {
            add { _DeviceValueChanged += value; }
            remove { _DeviceValueChanged -= value; }
        }

        public event DataItemEventArgs.DataItemReadEventDelegate ReadCompleted
        {
            add { _ReadCompleted += value; }
            remove { _ReadCompleted -= value; }
        }
        //Constructors, destructors, and finalizers
        /// <summary>
        /// Creates a data item using a data item definition and device.
        /// </summary>
        /// <param name="dataItemDefinition">The data item definition used to build the data item.</param>
        /// <param name="device">The UIP device, that this data item is attached to. The data item is 
        /// not responsible for updating itself with the device and instead registers these actions with the screen.</param>
        public DataItemBase(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
        {
            Definition = dataItemDefinition;
            _Device = device;
            _Device.ResourceProvider.LanguageChanged += OnCultureChanged;
        }

        public virtual void OnCultureChanged(string culture)
        {
            
        }

        protected void OnDeviceValueChanged(object sender, UIP.Client.DataItemEventArgs e)
        {
            if (_DeviceValueChanged != null)
                _DeviceValueChanged(this, e);
        }

        protected void OnReadCompleted(object sender, UIP.Client.DataItemEventArgs e)
        {
            if (_ReadCompleted != null)
                _ReadCompleted(this, e);
        }

        protected void OnUserValueChanged(object sender, UIP.Client.DataItemEventArgs e)
        {
            if (_UserChangedDataItem != null)
                _UserChangedDataItem(this, e);
        }

        #region properties
        /// <summary>
        /// Returns TRUE if the data item is meant to be written to device, FALSE otherwise.
        /// </summary>
        public bool IsDeviceItem
        {
            // Anything that is not explicitly Application or Screen counts as a device item,
            // including an empty or unknown Source.
            get
            {
                if (((this.Definition.Source == "Device") ||(!((this.Definition.Source == "Application") || (this.Definition.Source == "Screen")))))
                    return true;

                return false;
            }
        }

        public bool IsStaticItem
        {
            get
            {
                if (this.Definition.StorageType == "Static")
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Gets the data item's definition.
        /// </summary>
        public VariableDefinition Definition
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets\sets the data item's device value. 
        /// </summary>
        public object DeviceValue
        {
            get { return _DeviceValue; }
            set
            {
                _DeviceValue = value;
                OnPropertyChanged("DeviceValue");
            }
        }

        /// <summary>
        /// Gets\set the item value
        /// </summary>
        public object Value
        {
            get
            {
                return _UserValue;
            }
            // Any exception from SetValue is logged and swallowed, and the user value is then
            // cleared to null.
            set
            {
                try
                {
                    SetValue(value);
                }
                catch (System.Exception ex)
                {
                    Log.Error("Terminal Image Could not found", ex);

                    _UserValue = null;
                }
            }
        }
        /// <summary>
        /// Gets\sets the data item's checked state. This is mainly used for screen items
        /// that are radio buttons.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                _IsChecked = value;
                OnPropertyChanged("Checked");
            }
        }
        /// <summary>
        /// Gets\sets the data item's status to one of the values in the IOStatus enum.
        /// </summary>
        public IOStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// Gets\sets the data item's hot bit. Hot means that the value has been changed and the item 
        /// needs to be written to the device.
        /// </summary>
        public bool IsHot
        {
            get
            {
                return _IsHot;
            }
            // Order of precedence: invalid comes before edit while hot. When the item is not hot,
            // the dynamic state comes before good. The flags must be set before this runs, or
            // Status is computed from stale values.
            set
            {
                _IsHot = value;
                OnPropertyChanged("IsHot");

                if (value) // if IsHot is set...
                {
                    // ...and the data item's data is invalid
                    // show data at IOState "Error"
                    if (_IsInvalidData)
                    {
                        Status = IOStatus.Error;
                    }
                    else // IsHot but still valid, show data at IOState "Edit"
                    {
                        Status = IOStatus.Edit;
                    }
                }
                else // if hot bit ist not set
                {
                    // show IOState appropriate for the data items
                    // current data state
                    if (_IsDynamicData)
                    {
                        Status = IOStatus.OnDynamicRead;
                    }
                    else
                    {
                        Status = IOStatus.Good;
                    }
                }
            }
        }
        /// <summary>
        /// Gets\sets the data item's invalid hot bit. Invalid hot bit means that the 
        /// user changed value needs to be changed (e.g. because it did not pass all validation).
        /// </summary>
        public bool IsInvalidData
        {
            get
            {
                return _IsInvalidData;
            }
            // Clearing the invalid flag on a non-hot item goes to Good even if IsDynamicData is
            // set. Set IsDynamicData again afterwards if the OnDynamicRead display is needed.
            set
            {
                _IsInvalidData = value;
                OnPropertyChanged("IsInvalidData");

                if (value) // IsInvalidData is set...
                {
                    Status = IOStatus.Error; // show data at IOState "Error"
                }
                else // if IsInvalidData is not set
                {
                    if (_IsHot) // if item is hot, show data at IOState "Edit"
                    {
                        Status = IOStatus.Edit;
                    }
                    else // show data at IOState "Good"
                    {
                        Status = IOStatus.Good;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the data item's last (out-of-bounds) data state. This is required,
        /// since we need to know wheter we have to jump back to OnDynamicRead or showData at Good
        /// when a data item is no longer Hot.
        /// </summary>
        public bool IsDynamicData
        {
            get
            {
                return _IsDynamicData;
            }
            // Clearing this sets Status to Error, Edit or Good from the invalid and hot flags.
            set
            {
                _IsDynamicData = value;
                OnPropertyChanged("IsDynamicData");

                if (value) // IsDynamicData is set ...
                {
                    // show IOState "OnDynamicRead", unless
                    // the data is invalid
                    if (!_IsInvalidData)
                    {
                        Status = IOStatus.OnDynamicRead;
                    }
                    else // data is invalid
                    {
                        Status = IOStatus.Error;
                    }
                }
                else // if IsDynamicData is not set
                {
                    if (_IsInvalidData)
                        Status = IOStatus.Error;
                    else if (_IsHot)
                        Status = IOStatus.Edit;
                    else
                        Status = IOStatus.Good; // show data at IOState Good
                }
            }
        }
        /// <summary>
        /// Gets\sets the data item's visibility.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
                OnPropertyChanged("Visible");
            }
        }
        /// <summary>
        /// Gets\sets the data item's enabled state.
        /// </summary>
        public bool Enabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("Enabled");
            }
        }
        /// <summary>
        /// Gets the data item's name. This is the same as the name of the underlying variable in the 
        /// data item definition.
        /// </summary>
        public string Name
        {
            get { return Definition.Name; }
        }

        public bool IsHighlight
        {
            get { return _isHighlight; }
            // Raises both "IsHighlight" and "Highlight".
            set { _isHighlight = value; OnPropertyChanged("IsHighlight"); OnPropertyChanged("Highlight"); }
        }

        public string Label
        { 
            get { return _label; }
            set { _label = value; OnPropertyChanged("Label"); }
        }
        #endregion

        #region private/protected methods

        /// <summary>
        /// Exceptions from handlers are logged and swallowed, so one faulty binding cannot break a
        /// setter.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            try
            {
                if (_PropertyChanged != null)
                    _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (System.Exception ex)
            {
                Log.Error("Property changed", ex);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns one empty Item per child of the RelatedItems group, carrying only its name. It
        /// returns an empty collection when the group is absent or has no children.
        /// </summary>
        public virtual ItemCollection GetRelatedDataItems()
        {
            var relatedItems = new ItemCollection();

            if (!this.Definition.ContainsElement("RelatedItems"))
            {
                return relatedItems;
            }

            var definition = this.Definition.GetElement("RelatedItems") as GroupDefinition;
                 
            if (definition == null || definition.Children == null)
            {
                return relatedItems;
            }

            foreach (GroupItemDefinition def in definition.Children)
            {
                var item = new Item();
                item.Name = def.Name;

                relatedItems.Add(item);                 
            }

            return relatedItems;
        }

        public virtual void UpdateRelatedItem(ItemValueResult itemValueResult)
        {
            
        }

        public virtual void SetValue(object value)
        {
            _UserValue = value;
        }
        
        #endregion
        /// <summary>
        /// Detaches from the language event before the device reference is dropped. The unsubscribe
        /// needs _Device, so it has to come first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (_Device != null && _Device.ResourceProvider != null)
                    _Device.ResourceProvider.LanguageChanged -= OnCultureChanged;

                _Device = null;
                Definition = null;
            }
            base.Dispose(disposing);
            
        }
    }

    /// <summary>
    /// Shows a fixed, localized label as its value. The value is refreshed from the label resource
    /// on every language change.
    /// </summary>
    public class BindableFixedUnitDataItem : DataItem
    {
        public BindableFixedUnitDataItem(UIP.Common.VariableDefinition dataItemDefinition, UIP.Network.IDevice device, UIP.Localization.IResourceProvider stringProvider) :
            base(dataItemDefinition, device, stringProvider)
        { 
            Value = stringProvider.GetString(dataItemDefinition.Label);
        }
        public override void OnCultureChanged(string culture)
        {
            Value = this._ResourceProvider.GetString(Definition.Label);
        }
        public override string GetFormatedText()
        {
            return this._ResourceProvider.GetString(Definition.Label);
        }
    }
}
