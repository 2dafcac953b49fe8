/*
 * Represents one named device value together with its configuration. Initialize pulls the
 * definition from the device and, from it, the caching and expiry flags, the unit variable, the
 * formatter and the related variables to refresh. UpdateValue stores each new value while keeping
 * the previous one, and queues the variable on the device for change publishing; FireValueChanged
 * notifies listeners. The printable members turn the raw value into display text, resolving
 * enumeration labels, unit text and descriptions through the device's resource provider.
 * Initialize must run first, since the display and unit members read Definition.
 */
namespace UIP.Data
{
    using System;
    using System.Linq;
    using UIP.Common;
    using UIP.Configuration;
    using UIP.Localization;
    using UIP.Network;

    public class Variable : IVariable, IDisposable
    {
        /// <summary>
        /// -1 marks the unit code as not yet known; see UnitCode.
        /// </summary>
        private int _unitCode = -1;

        public Variable(String name, IDevice device)
        {
            this.Name = name;
            this.Device = device;
            // Created up front because Initialize adds to it and Dispose checks it.
            this.RefreshVariables = new VariableCollection();
        }
        #region IVariable Members
        public virtual void Initialize()
        {
            // When the device has no definition for this name, Initialize stops here and leaves
            // every other member at its default.
            this.Definition = this.Device.GetVariableDefinition(this.Name);

            if (this.Definition != null)
            {
                this.IsCacheable = this.Definition.IsCacheable;

                this.IsExpired = this.Definition.IsExpired;

                if (!string.IsNullOrEmpty(this.Definition.Unit))
                {
                    this.Unit = this.Device.GetVariable(this.Definition.Unit);
                }

                if (!string.IsNullOrEmpty(this.Definition.Formatter))
                {
                    this.Formatter = this.Device.GetFormatter(this.Definition.Formatter);
                }

                if (this.Definition.Children != null)
                {
                    // Only the first child whose type is exactly
                    // RelationalVariableCollectionDefinition is used; a subclass of it would not
                    // match this test.
                    RelationalVariableCollectionDefinition relationalVariables = this.Definition.Children.Where(delegate(IConfigurationElement C)
                    {
                        return C.GetType().Equals(typeof(RelationalVariableCollectionDefinition));
                    }).FirstOrDefault() as RelationalVariableCollectionDefinition;

                    if (relationalVariables != null && relationalVariables.Children != null)
                    {
                        // Each listed name is resolved through the device and added to
                        // RefreshVariables in list order; null entries are skipped.
                        foreach (ElementDefinition relationalVariable in relationalVariables.Children)
                        {
                            if (relationalVariable != null)
                            {
                                IVariable RefreshVariable = this.Device.GetVariable(relationalVariable.Name);
                                this.RefreshVariables.Add(RefreshVariable);
                            }
                        }
                    }
                }
            }
        }
        public void UpdateValue(object value)
        {
            // The previous value is kept before it is overwritten so FireValueChanged can compare
            // the two. Updated is stamped on every call, LastReadTimeStamp only when the value
            // differs.
            this.OldValue = this.Value;
            this.Value = value;
            this.Updated = DateTime.Now;
            if (this.OldValue != this.Value)
            {
                this.LastReadTimeStamp = DateTime.Now;
                // Changed variables are queued for the device's change publishing, but only when a
                // device and its queue exist.
                if (this.Device != null && this.Device.PublishChangeNotificationQueue != null)
                    this.Device.PublishChangeNotificationQueue.Enqueue(this);
            }
        }

        public void UpdateValue(ItemValueResult valueResult)
        {
            // Takes the Value from the result and goes through the same path as a raw value.
            this.UpdateValue(valueResult.Value);
        }

        #endregion
        #region IPrintable Members
        public bool IsPrintable
        {
            get
            {
                return true;
            }
        }

        public String Title
        {
            get
            {
                // Without a definition there is no label, so the title is empty. The setter writes
                // into the shared definition and needs Initialize to have found one.
                if (Definition == null)
                    return string.Empty;

                return this.Definition.Label;

            }
            set
            {
                this.Definition.Label = value;
            }
        }

        public String Text
        {
            get
            {
                String text = string.Empty;
                // For an enumeration variable, the value's string form is matched to an
                // enumeration item and that item's localized label is returned; e.g. a value of 2
                // gives the label of the item matching "2". When no enumeration or item matches,
                // the value's own string form is used. A null value gives an empty string.
                if (this.Value != null)
                {
                    if (this.Definition != null)
                    {
                        if (this.Definition is EnumVariableDefinition)
                        {
                            EnumerationDefinition enumDefinition = this.Device.GetEnumeration((this.Definition as EnumVariableDefinition).Enum);
                            if (enumDefinition != null)
                            {
                                EnumItemDefinition itemDefinition = enumDefinition.GetItemMatchingValue(Value.ToString());
                                if (itemDefinition != null)
                                {
                                    text = this.Device.ResourceProvider.GetString(itemDefinition.Label);
                                    return text;
                                }
                            }
                        }
                    }
                    text = Value.ToString();
                }

                return text;
            }
        }

        public String UnitText
        {
            get
            {
                // A fixed unit's text comes straight from the resource provider. Otherwise the
                // unit is another variable whose current value is a unit code.
                if (this.Definition != null && !string.IsNullOrEmpty(this.Definition.Unit))
                {
                    VariableDefinition unitDefinition = this.Device.GetVariableDefinition(this.Definition.Unit);
                    if (unitDefinition != null)
                    {
                        if (unitDefinition is FixedUnitVariableDefinition)
                        {
                            return this.Device.ResourceProvider.GetString(unitDefinition.Value);
                        }
                        else
                        {
                            IVariable unit = this.Device.GetOrCreateVariable(unitDefinition.Name);
                            if (unit != null)
                            {
                                if (unit.Value != null)
                                {
                                    // Reading the unit here also refreshes the cached UnitCode, so
                                    // UnitCode follows later changes in the unit variable once
                                    // this text has been read.
                                    UnitCode = Convert.ToInt32(unit.Value);



                                    // The codes 255 and 253 take their text from the SpecialUnit
                                    // variable, or show as Special when none is named. If that
                                    // variable has no value yet, the result falls through to the
                                    // empty string below.
                                    if (unit.Value.ToString() == "255" || unit.Value.ToString() == "253")
                                    {
                                        if (string.IsNullOrEmpty(unitDefinition.SpecialUnit))
                                            return "Special";

                                        IVariable special = this.Device.GetOrCreateVariable(unitDefinition.SpecialUnit);
                                        if (special.Value != null)
                                        {
                                            return special.Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Any other code, e.g. 3, is mapped by the device
                                        // configuration for this variable's name to a resource
                                        // key, and that key's localized text is returned.
                                        String LocalizerKey = Device.FDADeviceConfiguration.GetUnitText(this.Name, UnitCode);
                                        return Device.ResourceProvider.GetString(LocalizerKey);
                                    }
                                }


                            }

                        }
                    }
                }
                // No definition, no unit, or a unit variable without a value all give an empty
                // unit text.
                return string.Empty;
            }
        }

        public String Status
        {
            get
            {
                // Status reflects only whether a value has been received, not its content.
                if (this.Value == null)
                    return "error";

                return "ok";
            }
        }

        public String Description
        {
            get
            {
                // A missing definition shows Error rather than throwing.
                if (Definition == null)
                {
                    return "Error";
                }

                return this.Device.ResourceProvider.GetString(Definition.Description);
            }
        }
        #endregion
        #region IDisposable Member
        public void Dispose()
        {
            Dispose(true); GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The definition, enumeration, unit and formatter are shared with the device, so they are
        /// only released; the variable's own RefreshVariables is disposed. Each reference is nulled,
        /// so a second call disposes nothing twice.
        /// </summary>
        protected virtual void Dispose(Boolean disposable)
        {
            if (disposable)
            {
                this.Definition = null;

                this.Enumeration = null;

                this.Unit = null;

                if (this.RefreshVariables != null)
                {
                    this.RefreshVariables.Dispose();
                    this.RefreshVariables = null;
                }

                this.Formatter = null;
            }
        }
        #endregion

        #region UnitCode Members

        public int UnitCode
        {
            get
            {

                // The code is computed on first use and cached. Because GetUnitCode returns -1
                // while the unit has no value, the lookup is retried on each read until a real
                // code is found.
                if(_unitCode!=-1)
                {
                    return _unitCode;
                }
                else
                {
                    _unitCode = GetUnitCode();
                    return _unitCode;
                }
            }
            private set
            {
                _unitCode = value;
            }
        }

        #endregion

        #region UnitDescription Members

        public String UnitDescription
        {
            get
            {
                // Reads Definition.Unit directly, so a definition must be present; when no unit
                // definition is found, the result is an empty string.
                VariableDefinition unitDefinition = this.Device.GetVariableDefinition(this.Definition.Unit);
                if (unitDefinition != null)
                {
                    return this.Device.ResourceProvider.GetString(unitDefinition.Description);
                }

                return string.Empty;
            }
        }

        #endregion

        private int GetUnitCode()
        {
            // Stays -1 for a fixed unit, a missing unit definition or variable, or a unit without
            // a value, and the UnitCode getter treats -1 as unknown.
            int unitCode = -1;
            
            if (!string.IsNullOrEmpty(this.Definition.Unit))
            {
                VariableDefinition unitDefinition = this.Device.GetVariableDefinition(this.Definition.Unit);

                if (unitDefinition != null)
                {
                    if (!(unitDefinition is FixedUnitVariableDefinition))
                    {
                        IVariable unit = this.Device.GetOrCreateVariable(unitDefinition.Name);
                        if (unit != null)
                        {
                            if (unit.Value != null)
                            {
                                // Convert.ToInt32 turns the stored value, e.g. a byte 3 or the
                                // string "3", into 3; a non-numeric string would throw
                                // FormatException.
                                unitCode = Convert.ToInt32(unit.Value);
                            }


                        }

                    }
                }


            }

            return unitCode;
        }
      
        public event ValueChangedDelegate ValueChanged;

        public void Close()
        {
            // Removes all subscribers at once; the values and definition are left as they are.
            ValueChanged = null;
        }

        public void FireValueChanged()
        {
            if (ValueChanged != null)
            {
                // Values are compared by their string forms, so null and an empty string count as
                // equal, and a new boxed copy of the same number does not fire the event.
                string strNewValue = Value == null ? string.Empty : Value.ToString();
                string strOldValue = OldValue == null ? string.Empty : OldValue.ToString();
                if (!strNewValue.Equals(strOldValue))
                    ValueChanged(this, new ValueChangedEventArgs(Value, OldValue));
            }
        }


        #region IVariable Interface
        public IDevice Device
        {
            get;
            protected set;
        }

        public String Name
        {
            get;
            protected set;
        }

        public Object OldValue
        {
            get;
            protected set;
        }

        public Object Value
        {
            get;
            protected set;
        }

        public DateTime Updated
        {
            get;
            protected set;
        }


        public VariableDefinition Definition
        {
            get;
            protected set;
        }

        public EnumerationDefinition Enumeration
        {
            get;
            protected set;
        }

        public IVariable Unit
        {
            get;
            protected set;
        }

        public VariableCollection RefreshVariables
        {
            get;
            protected set;
        }

        public Boolean IsExpired
        {
            get;
            protected set;
        }

        public Boolean IsCacheable
        {
            get;
            protected set;
        }

        public IValueFormatter Formatter
        {
            get;
            protected set;
        }

        public DateTime LastReadTimeStamp
        {
            get;
            protected set;
        }

        #endregion

    }
}
