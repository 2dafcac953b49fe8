/*
 * Maps a data item's raw value onto an enumeration built from the device configuration.
 * RefreshEnumItems turns each enumeration definition child that passes its IncludeIf feature check
 * into an EnumItem. It normalises each item's value according to the associated definition's data
 * type and builds its label through the resource provider. AttachEnumeration clears and rebuilds
 * that list, and culture changes re-run it. SetValue, SetUserValue, SetManualValue and device
 * reads match incoming values against items by comparing ToString results. They track the matched
 * item in CurrentEnumDataValue and raise Value and Text notifications.
 */
using System;
using System.Collections.Generic;
using UIP.Client;
using UIP.Common;
using UIP.Network;
using UIP.Localization;
using UIP.Util;
using System.ComponentModel;
using System.Linq;
using System.Globalization;

namespace UIP.Data
{
    /// <summary>
    /// Summary description for EnumDataItem.
    /// </summary>
    public class EnumDataItem : DataItem
    {
        #region Attributes
        /// <summary>
        /// Kept so that OnCultureChanged can rebuild the items, and their localised labels, from
        /// the same definition.
        /// </summary>
        protected EnumerationDefinition _EnumerationDefinition;
        /// <summary>
        /// The item matching the current value. It is null when nothing matched.
        /// </summary>
        public EnumItem _CurrentEnumDataValue;
        #endregion

        #region Constructors
        public EnumDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            // Created before AttachEnumeration runs, because RemoveAllEnumItems clears it. An
            // empty Enum name leaves the list empty.
            Enumeration = new Enumeration();
            if (!string.IsNullOrEmpty(Definition.Enum))
            {
                AttachEnumeration(_Device.FDADeviceConfiguration.GetEnumeration(Definition.Enum));
            }
        }
        #endregion

        /// <summary>
        /// Unhooks each item's PropertyChanged handler before disposing it, so disposed items no
        /// longer call back into this instance. Then the collection and the current item are
        /// disposed and released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Enumeration != null)
                {
                    var itemsEnumerator = Enumeration.GetEnumerator();

                    while (itemsEnumerator.MoveNext())
                    {
                        var dataValue = itemsEnumerator.Current;

                        if (dataValue != null)
                        {
                            dataValue.PropertyChanged -= new PropertyChangedEventHandler(dataValue_PropertyChanged);
                            dataValue.Dispose();
                            dataValue = null;
                        }
                    }

                    Enumeration.Dispose();
                    Enumeration = null;
                }

                if (_CurrentEnumDataValue != null)
                {
                    _CurrentEnumDataValue.Dispose();
                    _CurrentEnumDataValue = null;
                }

                _EnumerationDefinition = null;

            }

            // Dispose base class
            base.Dispose(disposing);
        }

        #region Properties
        public Enumeration Enumeration { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="enumerationDefinition"></param>
        public virtual void AttachEnumeration(EnumerationDefinition enumerationDefinition)
        {
            // Clearing first keeps a re-attach from stacking a second copy of every item. Clearing
            // also drops the current selection.
            RemoveAllEnumItems();
            _EnumerationDefinition = enumerationDefinition;
            RefreshEnumItems();
            OnPropertyChanged(@"Enumeration");
        }

        public override void OnCultureChanged(string culture)
        {
            // Rebuilds the items so labels are fetched again for the new culture. As a side
            // effect, the selection is cleared.
            AttachEnumeration(_EnumerationDefinition);
        }

        /// <summary>
        /// Matches by ToString on both sides, so an item holding "7" matches a Value of int 7. With
        /// no match, the raw Value text is returned, for example "9".
        /// </summary>
        public override string GetFormatedText()
        {
            if (Value == null)
                return string.Empty;

            try
            {
                foreach (EnumItem item in Enumeration)
                {
                    if (item.Value.ToString() == Value.ToString())
                    {
                        return item.Text;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error(@"Error while formatting", ex);
            }

            return Value.ToString();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        public override void SetValue(object value)
        {
            Guard.ArgumentNotNull(value, @"value");

            // Three paths exist. An EnumItem is taken as is; any other value is matched by
            // ToString; for Bool definitions a final fallback maps "1" to "True" and everything
            // else to "False".
            bool itemFound = false;

            try
            {
                // An EnumItem argument is accepted without checking that it belongs to
                // Enumeration.
                if (value is EnumItem)
                {
                    CurrentEnumDataValue = value as EnumItem;
                    OldValue = _UserValue;
                    _UserValue = CurrentEnumDataValue.Value;
                }
                else
                {
                    foreach (EnumItem item in Enumeration)
                    {
                        if (item.Value.ToString() == value.ToString())
                        {
                            CurrentEnumDataValue = item;
                            OldValue = _UserValue;
                            _UserValue = CurrentEnumDataValue.Value;
                            itemFound = true;
                            break;
                        }
                    }

                    //Added check for boolean data type and enum as True/false
                    //as value expected is 0 and 1
                    if (!itemFound && (Definition.DataType == @"Bool"))
                    {
                        try
                        {
                            var valueStr = "False";

                            if (value.ToString() == "1")
                            {
                                valueStr = "True";
                            }

                            foreach (EnumItem item in Enumeration)
                            {
                                if (item.Value.ToString() == valueStr.ToString())
                                {
                                    CurrentEnumDataValue = item;
                                    OldValue = _UserValue;
                                    _UserValue = CurrentEnumDataValue.Value;
                                    itemFound = true;
                                    break;
                                }
                            }
                           
                        }
                        catch(Exception ex)
                        {
                            Log.Error(@"SetValue Exception occured", ex);
                        }

                    }

                    // No match clears both the user value and the selection, keeping the previous
                    // value in OldValue.
                    if (itemFound == false)
                    {
                        OldValue = _UserValue;
                        _UserValue = null;
                        CurrentEnumDataValue = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(@"Error in SetValue ", ex);
            }

            // Raised even when an exception was logged above, so listeners always re-read.
            OnPropertyChanged(@"Value");
            OnPropertyChanged(@"Text");
        }


        /// <summary>
        /// Unlike SetValue, this writes through the Value property and sets IsHot. An EnumItem
        /// argument always sets IsHot to true, whatever setHot says. When nothing matches, Value is
        /// cleared and IsHot is left as it was. No exceptions are caught and no notifications are
        /// raised here.
        /// </summary>
        public void SetManualValue(object value, bool setHot)
        {
            Guard.ArgumentNotNull(value, @"value");

            bool isItemExisted = false;
            if (value is EnumItem)
            {
                CurrentEnumDataValue = value as EnumItem;
                OldValue = _UserValue;
                Value = CurrentEnumDataValue.Value;
                IsHot = true;

            }
            else
            {
                foreach (EnumItem item in Enumeration)
                {
                    if (item.Value.ToString() == value.ToString())
                    {
                        CurrentEnumDataValue = item;
                        OldValue = _UserValue;
                        Value = CurrentEnumDataValue.Value;
                        IsHot = setHot;
                        isItemExisted = true;
                        break;
                    }
                }

                if (isItemExisted == false)
                {
                    CurrentEnumDataValue = null;
                    OldValue = _UserValue;
                    Value = null;
                }
            }

          
        }

        public override void SetUserValue(object value)
        {
            Guard.ArgumentNotNull(value, @"value");

            bool isItemExist = false;
            try
            {
                float no = 0f;
                // A string that doesn't parse as a number is treated as a display text or item
                // name, for example a label, and matched against Text or Name. Numeric strings
                // such as "3" and non-string values are matched by Value instead.
                if (value is string && !(float.TryParse(value as string, out no)))
                {
                    // On this text path, a failed lookup leaves the current value and selection
                    // unchanged.
                    foreach (EnumItem item in Enumeration)
                    {
                        if (item.Text.ToString() == value.ToString() || item.Name.ToString() == value.ToString())
                        {
                            CurrentEnumDataValue = item;
                            OldValue = _UserValue;
                            // The item's stored value, not the caller's text, is what reaches the
                            // base class.
                            base.SetUserValue(CurrentEnumDataValue.Value);
                            isItemExist = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (value is EnumItem)
                    {
                        CurrentEnumDataValue = value as EnumItem;
                        OldValue = _UserValue;
                        base.SetUserValue(CurrentEnumDataValue.Value);
                    }
                    else
                    {
                        foreach (EnumItem item in Enumeration)
                        {
                            if (value != null)
                            {
                                if (item.Value.ToString() == value.ToString())
                                {
                                    CurrentEnumDataValue = item;
                                    OldValue = _UserValue;
                                    base.SetUserValue(CurrentEnumDataValue.Value);
                                    isItemExist = true;
                                    break;
                                }
                            }
                        }

                        // Only the value-matching path clears the selection when nothing matched.
                        if (!isItemExist)
                        {
                            CurrentEnumDataValue = null;
                            OldValue = _UserValue;
                            _UserValue = null;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Error(@"error while setting user value ", ex);
            }

            OnPropertyChanged(@"Value");
            OnPropertyChanged(@"Text");
        }


        /// <summary>
        /// Skips the enumeration lookup entirely. It wraps the value in a new EnumItem named by its
        /// text, and that item is not added to Enumeration.
        /// </summary>
        public void SetDataItemValue(object value)
        {
            OldValue = _UserValue;
            _UserValue = value;
            CurrentEnumDataValue = new EnumItem(value.ToString(), value);
            OnPropertyChanged(@"Value");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="itemValueResult"></param>
        public override void SetDeviceValue(ItemValueResult itemValueResult)
        {
            Guard.ArgumentNotNull(itemValueResult, @"itemValueResult");
            // While IsHot is set, device reads don't overwrite the locally set value.
            // ForceSetDeviceValue bypasses this check.
            if (IsHot) return;

            try
            {
                ForceSetDeviceValue(itemValueResult);
            }
            catch (Exception ex)
            {
                Log.Error(@"Exception in SetDeviceValue", ex);
            }
        }

        public void SetCurrentEnumItem()
        {
            // Tries an exact text match first, then an integer comparison. For example, a Value of
            // "07" fails the text match against "7" but matches as 7. A Convert failure on one
            // item is logged and the loop moves on. With no match, the selection is left
            // unchanged.
            if (Value != null && Enumeration != null)
            {
                foreach (EnumItem item in Enumeration)
                {
                    try
                    {

                        if (item.Value.ToString() == Value.ToString())
                        {
                            SetCurrentDataItem(item);
                            return;
                        }
                        if (Convert.ToInt32(item.Value) == Convert.ToInt32(Value))
                        {
                            SetCurrentDataItem(item);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception Captured in SetCurrentEnumItem()", ex);
                    }
                }
            }
        }
        public override void ForceSetDeviceValue(ItemValueResult itemValueResult)
        {
            Guard.ArgumentNotNull(itemValueResult, @"itemValueResult");
            // A null device value is ignored completely, so nothing changes and nothing is
            // notified.
            if (itemValueResult.Value != null)
            {
                try
                {
                    // SetValue resolves the item first. The device value is then recorded, and
                    // SetCurrentEnumItem re-syncs the selection through Value.
                    SetValue(itemValueResult.Value);
                }
                catch (Exception ex)
                {
                    Value = null;
                    Log.Error(@"Exception Captured in " + ex.Message, ex);
                }
                
                SetDeviceValueInternal(itemValueResult.Value);

                SetCurrentEnumItem();
                OnPropertyChanged(@"Value");
            }
        }

        protected VariableDefinition GetAssociatedDataItemDefinition()
        {
            // When the definition has a StandardUnit element, enum values take the data type of
            // the data item it names. Otherwise the item's own definition is used.
            var variableDef = Definition;
            // Get the data type from the associated data item
            if (variableDef.ContainsElement(@"StandardUnit"))
            {
                var standardUnit = variableDef.GetElement(@"StandardUnit") as PropertyDefinition;
                if (standardUnit != null)
                {
                    variableDef = _Device.FDADeviceConfiguration.GetDataItemTag(standardUnit.Value);
                }
            }

            return variableDef;
        }

        public override ItemValue GetWritableValue()
        {
            // Writes the raw Value under this item's name, not the item's label.
            var itemValue = new ItemValue(new ItemIdentifier(this.Name));
            itemValue.Value = this.Value;

            return itemValue;
        }

        public override Item GetItemToRead()
        {
            return new Item(new ItemIdentifier(Name));
        }

        #endregion

        #region Public Methods
        public virtual void RefreshEnumItems()
        {
            if (_EnumerationDefinition != null)
            {
                foreach (EnumItemDefinition itemDefinition in _EnumerationDefinition.Children)
                {
                    // Items with an IncludeIf condition appear only when the device's feature set
                    // matches it.
                    if ((string.IsNullOrEmpty(itemDefinition.IncludeIf) || _Device.IsFeatureSetMatch(itemDefinition.IncludeIf)))
                    {
                        // Definition values are parsed with en-US rules, so "1.5" reads the same
                        // whatever the UI culture is.
                        var cultureinfo = new CultureInfo(@"en-US");
                        var associatedDefinition = GetAssociatedDataItemDefinition();

                        object itemValue = itemDefinition.Value;
                        switch (associatedDefinition.DataType)
                        {
                            case @"Bool":
                                {
                                    if (string.IsNullOrEmpty(itemDefinition.Value))
                                        break;
                                    // "0" becomes false, and any other integer becomes true. For
                                    // example, "2" becomes true, which then prints as "True" in
                                    // comparisons.
                                    itemValue = Convert.ToBoolean(Convert.ToInt16(itemDefinition.Value));
                                    break;
                                }
                            case @"Int32":
                            case @"Int":
                            case @"Byte":
                            case @"UInt16":
                            case @"UInt32":
                                {
                                    if (string.IsNullOrEmpty(itemDefinition.Value))
                                        break;
                                    // Integer types are normalised through Int64, so "007" is
                                    // stored as "7". This keeps the string comparisons with device
                                    // values aligned.
                                    itemValue = Convert.ToInt64(Convert.ToString(itemDefinition.Value, cultureinfo), cultureinfo).ToString();
                                    break;
                                }
                            case @"String":
                                {
                                    itemValue = Convert.ToString(itemDefinition.Value);
                                    break;
                                }
                            case @"Float":
                                {
                                    if (string.IsNullOrEmpty(itemDefinition.Value))
                                        break;
                                    // Normalised through Single and formatted with the current
                                    // culture. For example, "1.50" is stored as "1.5".
                                    itemValue = Convert.ToSingle(Convert.ToString(itemDefinition.Value, cultureinfo), cultureinfo).ToString();
                                    break;
                                }
                            default:
                                {
                                    // Unknown types store an Int32 rather than a string.
                                    // Comparisons still work because matching uses ToString.
                                    if (!string.IsNullOrEmpty(itemDefinition.Value))
                                        itemValue = Convert.ToInt32(itemDefinition.Value);
                                    break;
                                }
                        }

                        var label = string.Empty;

                        // The label is built as the localised prefix plus the delimiter plus the
                        // localised label. Without a prefix, it is just the localised label.
                        if (!string.IsNullOrWhiteSpace(itemDefinition.PrefixLabel))
                        {
                            label += _ResourceProvider.GetString(itemDefinition.PrefixLabel);
                            label += itemDefinition.Delimiter;
                        }

                        label += _ResourceProvider.GetString(itemDefinition.Label);

                        var enumItem = new EnumItem(itemDefinition.Name, itemValue, label);
                        enumItem.EnumItemDefinition = itemDefinition;
                        AddEnumItem(enumItem);
                    }
                }
            }

            // A selection that is no longer among the rebuilt items is dropped.
            if (CurrentEnumDataValue != null && !Enumeration.Contains(CurrentEnumDataValue))
            {
                CurrentEnumDataValue = null;
            }

            if (Definition.IsSort)
            {
                // OrderBy buffers the whole sequence before yielding its first item, so removing
                // and re-appending during the loop is safe. The list ends up ordered by Text.
                var collection = Enumeration.OrderBy(item => item.Text);
                foreach (var enumItem in collection)
                {
                    Enumeration.Remove(enumItem);
                    Enumeration.Add(enumItem);
                }
            }
        }

        public void AddEnumItem(string Item)
        {
            // Adds the item already found under that name and subscribes another handler. Guard
            // throws when no item has that name.
            EnumItem dataValue = GetEnumItem(Item);
            Guard.ArgumentNotNull(dataValue, @"dataValue");

            Enumeration.Add(dataValue);
            dataValue.PropertyChanged += new PropertyChangedEventHandler(dataValue_PropertyChanged);
        }

        public void AddEnumItem(EnumItem dataValue)
        {
            Guard.ArgumentNotNull(dataValue, @"dataValue");

            Enumeration.Add(dataValue);
            // Subscribing lets a Visible change on any item surface as an Enumeration change.
            dataValue.PropertyChanged += new PropertyChangedEventHandler(dataValue_PropertyChanged);
        }

        void dataValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Visible is forwarded, so bound lists refresh when ShowItem or HideItem toggle
            // an item. Other item changes are ignored.
            if (e.PropertyName == @"Visible")
            {
                OnPropertyChanged(@"Enumeration");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter raises no notification. Callers raise Value and Text themselves.
        /// </summary>
        public EnumItem CurrentEnumDataValue
        {
            get
            {
                return _CurrentEnumDataValue;
            }
            set
            {
                _CurrentEnumDataValue = value;
            }
        }
   
        public EnumItem GetCurrentDataItem()
        {
            return CurrentEnumDataValue;
        }

        public void SetCurrentDataItem(EnumItem selectedDataItem)
        {
            // Guard rejects the null that the name and index lookups would otherwise pass through.
            // Value is set through the property, so the base class sees the change.
            Guard.ArgumentNotNull(selectedDataItem, @"selectedDataItem");

            CurrentEnumDataValue = selectedDataItem;
            Value = selectedDataItem.Value;
            OnPropertyChanged(@"Value");
        }

        public void SetCurrentDataItem(int index)
        {
            var enumItem = GetEnumItem(index);
            SetCurrentDataItem(enumItem);
        }

        public void SetCurrentDataItem(string name)
        {
            var enumItem = GetEnumItem(name);
            SetCurrentDataItem(enumItem);
        }


        public void SetEnumCurrentDataItem(string value)
        {
            // Looks up the definition by value, then the item by the definition's name. This only
            // succeeds if that item passed its IncludeIf check.
            var enumDef = _EnumerationDefinition.GetItemMatchingValue(value);
            SetCurrentDataItem(enumDef.Name);
        }

        public bool IsSelectedEnumItem(string enumItem)
        {
            // Compares against Name, not Value or Text. It is false when nothing is selected.
            Guard.StringNotNullOrEmpty(enumItem, @"enumItem");
            var matchfound = false;
            if (CurrentEnumDataValue != null && enumItem == CurrentEnumDataValue.Name)
            {
                matchfound = true;
            }
            return matchfound;
        }
        #endregion

        #region Enum Item Public Methods


        /// <summary>
        /// Returns the dataValue at the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EnumItem GetEnumItem(int index)
        {
            // Throws for indexes outside the current list, including items removed or never added.
            return Enumeration[index];
        }

        /// <summary>
        /// Removes the specified object at the specified index
        /// </summary>
        /// <param name="index"></param>
        public void RemoveEnumItem(int index)
        {
            EnumItem dataValue = Enumeration[index];
            RemoveEnumItem(dataValue);
        }

        public void RemoveAllEnumItems()
        {
            // Raises no Enumeration notification, unlike RemoveEnumItem.
            Enumeration.Clear();
            CurrentEnumDataValue = null;
        }

        /// <summary>
        /// Removes the specified object from the list of attached dataValue objects
        /// </summary>
        /// <param name="enumItem"></param>
        public void RemoveEnumItem(EnumItem enumItem)
        {
            Guard.ArgumentNotNull(enumItem, @"enumItem");

            Enumeration.Remove(enumItem);
            OnPropertyChanged(@"Enumeration");
        }

        /// <summary>
        /// Removes the item with the specified name attribute
        /// </summary>
        /// <param name="name"></param>
        public void RemoveEnumItem(string name)
        {
            var enumItem = GetEnumItem(name);

            if (enumItem != null)
            {
                RemoveEnumItem(enumItem);
            }
        }

        public void ShowItem(int index)
        {
            EnumItem enumItem = GetEnumItem(index);

            ShowItem(enumItem);
        }

        public void ShowItem(string name)
        {
            EnumItem enumItem = GetEnumItem(name);

            ShowItem(enumItem);
        }
        public void ShowItem(EnumItem enumItem)
        {
            Guard.ArgumentNotNull(enumItem, @"enumItem");
            // Hidden items stay in Enumeration and still match values. Only ToArray filters them
            // out.
            enumItem.Visible = true;
        }

        public void HideItem(int index)
        {
            EnumItem enumItem = GetEnumItem(index);

            HideItem(enumItem);
        }

        public void HideItem(string name)
        {
            EnumItem enumItem = GetEnumItem(name);

            HideItem(enumItem);
        }

        public void HideItem(EnumItem enumItem)
        {
            Guard.ArgumentNotNull(enumItem, @"enumItem");
            enumItem.Visible = false;
        }

        public EnumItem GetEnumItem(string name)
        {
            return Enumeration.GetEnumItem(name);
        }

        public void Refresh()
        {
            // Lets listeners re-read the list without any change being made.
            OnPropertyChanged(@"Enumeration");
        }
        #endregion

        /// <summary>
        /// Returns an array of objects representing the dataValues.
        /// </summary>
        /// <returns></returns>
        public EnumItem[] ToArray()
        {
            // Returns the visible items only, in their current order, for example after IsSort has
            // reordered them.
            var values = new List<EnumItem>();

            foreach (EnumItem item in Enumeration)
            {
                if (item.Visible)
                {
                    values.Add(item);
                }
            }
            return values.ToArray();
        }
    }
}
