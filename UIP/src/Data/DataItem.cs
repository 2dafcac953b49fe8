/*
 * Holds one device variable's value for the user interface and keeps a user-entered value apart
 * from the last value read from the device. User input arrives through Text or UserValue and goes
 * to SetUserValue, which converts it to the definition's data type, records validation state, and
 * sets IsHot when the value differs from the device value. Device reads arrive through
 * SetDeviceValue or ForceSetDeviceValue, which update the device value and raise read events.
 * While IsHot is set, device reads stop overwriting Value, and IDataErrorInfo reports the
 * validation message.
 */
using System;
using System.ComponentModel;
using UIP.Client;
using UIP.Common;
using UIP.Core;
using UIP.Localization;
using UIP.Network;
using UIP.Util;

namespace UIP.Data
{
    public class DataItem : DataItemBase, IDataItem, IDataErrorInfo
    {
        /// <summary>
        /// These are explicit backing delegates for the four visibility and enablement events. Each
        /// one is raised only through its matching protected On method, which passes this item in
        /// DataItemEventArgs.
        /// </summary>
        private DataItemEventArgs.DataItemHiddenEventDelegate _DataItemHidden;
        public event DataItemEventArgs.DataItemHiddenEventDelegate DataItemHidden
        {
            add
            {
                _DataItemHidden += value;
            }
            remove
            {
                _DataItemHidden -= value;
            }
        }

        private DataItemEventArgs.DataItemVisibleEventDelegate _DataItemVisible;
        public event DataItemEventArgs.DataItemVisibleEventDelegate DataItemVisible
        {
            add
            {
                _DataItemVisible += value;
            }
            remove
            {
                _DataItemVisible -= value;
            }
        }

        private DataItemEventArgs.DataItemEnabledEventDelegate _DataItemEnabled;
        public event DataItemEventArgs.DataItemEnabledEventDelegate DataItemEnabled
        {
            add
            {
                _DataItemEnabled += value;
            }
            remove
            {
                _DataItemEnabled -= value;
            }
        }

        private DataItemEventArgs.DataItemDisabledEventDelegate _DataItemDisabled;
        public event DataItemEventArgs.DataItemDisabledEventDelegate DataItemDisabled
        {
            add
            {
                _DataItemDisabled += value;
            }
            remove
            {
                _DataItemDisabled -= value;
            }
        }

        public DataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
        }

        public virtual string Text
        {
            get
            {
                // If formatting throws, the exception is logged and the getter returns an empty
                // string, so reading Text does not throw on formatting errors.
                try
                {
                    return (GetFormatedText());
                }
                catch (Exception ex)
                {
                    Log.Error("error while format text", ex);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    // _TextChangeNotify is false while SetValue raises its PropertyChanged
                    // notifications, so a binding that writes Text back during that refresh is
                    // ignored and does not re-enter SetUserValue.
                    if (_TextChangeNotify)
                    {
                        SetUserValue(value);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Error in set user value ", ex);
                }
            }
        }

        public object UserValue
        {
            get
            {
                return Value;
            }
            set
            {
                this.SetUserValue(value);
            }

        }

        public object OldValue
        {
            get;
            set;
        }

        public virtual string GetFormatedText()
        {
            if (Value == null)
            {
                return string.Empty;
            }

            // With IsAvoidNaN set, a value whose text is exactly "NaN" is shown blank, because
            // replacing "NaN" inside "NaN" leaves an empty string.
            if (Definition.IsAvoidNaN && Value.ToString() == "NaN")
            {
                try
                {
                    return Value.ToString().Replace("NaN", string.Empty);
                }
                catch (Exception ex)
                {
                    Log.Error("Error while formatting text", ex);
                }
            }

            if (Definition.DataType == "Float")
            {
                try
                {
                    double doublevalue = Convert.ToDouble(Value);
                    // For Float values at or above 100000, the result is the "e9" exponent text:
                    // 123456 gives "1.234560000e+005". The numeric format in String.Format does
                    // not apply to a string argument, so that text passes through unchanged.
                    // Negative values are below the threshold, so they take the plain ToString
                    // path.
                    if (doublevalue >= 100000)  // Values Greater than 100000 cannot be displayed properly , therefore formatting
                    {
                        return String.Format("{0:0.00000}",doublevalue.ToString("e9").Trim('\0'));
                    }
                    // Below the threshold, the value's own text is returned without the NUL
                    // trimming that the other branches use.
                    return Value.ToString();
                }
                catch (Exception ex)
                {
                    // If the Float conversion fails, the exception is logged and control falls
                    // through to the generic path below.
                    Log.Error("Error while formatting text", ex);
                }
            }

            try
            {
                Double doublenewvalue;
                // Non-Float values whose text parses as a double, and whose type is not String,
                // use the same threshold: 250000 becomes "2.500000000e+005", while 42 stays "42".
                bool success = Double.TryParse(Value.ToString(), out doublenewvalue);
                if (success && Definition.DataType != "String")
                {
                    double numericValue = Convert.ToDouble(Value);

                    if (numericValue >= 100000)
                    {
                        return (numericValue.ToString("e9")).Trim('\0');
                    }
                    return Value.ToString().Trim('\0');
                }
                // String values and non-numeric text are returned with leading and trailing NUL
                // characters trimmed.
                return Value.ToString().Trim('\0');
            }
            catch (Exception ex)
            {
                Log.Error("Error while formatting text ", ex);
            }
            return string.Empty;
        }

        public virtual void SetUserValue(object value)
        {
            try
            {
                // The null guard runs inside the try, so any exception it raises is logged and
                // UserValueChanged is still raised at the end.
                Guard.ArgumentNotNull(value, "value");
                // For non-String types, empty input leaves Value, validity and IsHot unchanged.
                // Because this return leaves the method, no UserValueChanged event is raised.
                if (string.IsNullOrEmpty(value.ToString()) && Definition.DataType != "String")
                {
                    return;
                }

                // The raw input is stored first. If conversion fails, Value keeps what the user
                // typed, and IsInvalidData together with the resource key in ValidationError mark
                // it as invalid.
                this.Value = value;
                object result;
                bool success = SystemLanguageConvertor.ConvertValueToNativeType(Definition.DataType, value, out result);
                if (success)
                {
                    this.Value = result;
                    this.IsInvalidData = false;
                    this.ValidationError = null;
                }
                else
                {
                    this.IsInvalidData = true;
                    this.ValidationError = "res_InputStringNotCorrectFormat";
                }

                // If the stored value compares equal to the last device value, IsHot is cleared;
                // any nonzero comparison sets it. The comparison uses the definition's data type.
                ValueComparer vlaueComapreUserValue = new ValueComparer(this.Definition.DataType);
                int compare = vlaueComapreUserValue.Comapre(this._DeviceValue, this.Value);

                if (compare == 0)
                {
                    this.IsHot = false;
                }
                else
                {
                    this.IsHot = true;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception Occured while setting the UserValue to the DataItem", ex);
            }
            // This event is raised on every path through the try, including failures, except the
            // empty-input return above.
            OnUserValueChanged(this, new DataItemEventArgs(this));
        }

        protected void OnDataItemHidden()
        {
            if (_DataItemHidden != null)
            {
                _DataItemHidden(this, new DataItemEventArgs(this));
            }
        }

        protected void OnDataItemVisible()
        {
            if (_DataItemVisible != null)
            {
                _DataItemVisible(this, new DataItemEventArgs(this));
            }
        }

        protected void OnDataItemEnabled()
        {
            if (_DataItemEnabled != null)
            {
                _DataItemEnabled(this, new DataItemEventArgs(this));
            }
        }

        protected void OnDataItemDisabled()
        {
            if (_DataItemDisabled != null)
            {
                _DataItemDisabled(this, new DataItemEventArgs(this));
            }
        }

        public override void SetValue(object value)
        {
            if (value == null)
            {
                return;
            }

            try
            {
                // Text change handling is off while the three notifications run, so Text writes
                // made in response to them do not call SetUserValue.
                this._TextChangeNotify = false;
                this.OldValue = base._UserValue;
                // The value is written straight to storage, with no conversion, validation or
                // IsHot update.
                this._UserValue = value; // Sets the object to the base class just to avoid the checking of value type 
                OnPropertyChanged("Value");
                OnPropertyChanged("Text");
                OnPropertyChanged("UserValue");
                this._TextChangeNotify = true;
            }
            catch (Exception ex)
            {
                Log.Error("Error while setting value", ex);
            }
        }

        public override string ToString()
        {
            return this.Name + " = " + this.Text;
        }

        //Invoked when Value of DataItem has been changed at the device firmware
        public virtual void SetDeviceValue(ItemValueResult itemValueResult)
        {
            try
            {
                // The device value is updated first. Value follows it only while the item is not
                // hot, so a later read does not overwrite a pending user edit. A null
                // itemValueResult throws inside the try and is only logged.
                this.SetDeviceValueInternal(itemValueResult.Value);
                if (!this.IsHot)
                {
                    this.Value = itemValueResult.Value;
                }

            }
            catch (Exception ex)
            {
                Log.Error("Error while setting device value ", ex);
            }
        }

        protected void SetDeviceValueInternal(object value)
        {
            try
            {
                ValueComparer vlaueComapreDeviceValue = new ValueComparer(this.Definition.DataType);
                // DeviceValueChanged is raised only when the new value compares unequal to the
                // stored one, and it fires before DeviceValue is assigned. ReadCompleted follows
                // on every call, whether or not the value changed.
                int compareDeviceValue = vlaueComapreDeviceValue.Comapre(this._DeviceValue, value);
                if (compareDeviceValue != 0)
                {
                    OnDeviceValueChanged(this, new DataItemEventArgs(this));
                    this.DeviceValue = value;
                }

                //Invokes the Event that Initiates the Response 
                OnReadCompleted(this, new DataItemEventArgs(this));
            }
            catch (Exception ex)
            {
                Log.Error("Error on setting device value", ex);
            }
        }

        public virtual void ForceSetDeviceValue(ItemValueResult itemValueResult)
        {
            // The guard runs outside the try, so anything it raises reaches the caller. Unlike
            // SetDeviceValue, this method overwrites Value even while the item is hot, and it
            // leaves IsHot as it was.
            Guard.ArgumentNotNull(itemValueResult, "itemValueResult");
            try
            {
                this.Value = itemValueResult.Value;
                this.SetDeviceValueInternal(itemValueResult.Value);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ForceSetDeviceValue", ex);
            }
        }

        public virtual void ForceSetDeviceValue(object itemValueResult)
        {
            try
            {
                this.Value = itemValueResult;
                this.SetDeviceValueInternal(itemValueResult);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ForceSetDeviceValue", ex);
            }
        }

        public virtual ItemValue GetWritableValue()
        {
            // Packages the current Value, which may be a user edit, under the definition's name so
            // it can be written to the device.
            ItemValue itemValue = new ItemValue(new ItemIdentifier(this.Definition.Name));
            itemValue.Value = Value;
            return itemValue;
        }

        public virtual Item GetItemToRead()
        {
            return new Item(new ItemIdentifier(this.Definition.Name));
        }

        #region IDataErrorInfo Members

        public string Error
        {
            get
            {
                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                string msg = null;
                // Only the UserValue property reports an error, and only while the item is hot. In
                // every other case bindings see no error.
                if (columnName == "UserValue" && this.IsHot)
                {
                    msg = this.ValidationError;
                }

                return msg;
            }
        }

        /// <summary>
        /// Holds a resource key. SetUserValue sets it when a conversion fails and clears it to null
        /// when one succeeds.
        /// </summary>
        public string ValidationError
        {
            get;
            set;
        }

        #endregion
    }
}
