/*
 * Wraps up to three DataItem sources (value, unit and label) for one UI entry and turns their
 * changes into this object's own change notifications. Each source is attached through its
 * property setter, which unhooks the handler from the old item before hooking the new one, so a
 * replaced item stops driving this object. A Value change on the value item is raised as "Text". A
 * Value change on the unit or label item copies that item's Text into Unit or Label. Checked and
 * background are plain properties that notify when set.
 */
using UIP.Data;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UIP.Core;


namespace UIP.Controls
{
    public class ControlDataItem : UIPBase
    {
        DataItem _DataItem;
        /// <summary>
        /// Assigning this field directly bypasses UnitDataItem's setter, so no handler is moved and
        /// Unit is not refreshed.
        /// </summary>
        public DataItem _UnitDataItem;
        DataItem _LabelDataItem;
        string _Label;
        string _Unit;
        bool _Checked;
        Brush _background;

        public DataItem DataItem
        {
            get
            {
                return _DataItem;
            }
            set
            {
                // Removing with a new delegate instance works because delegates match on target
                // and method, so the old item no longer raises "Text" here.
                if (_DataItem != null)
                {
                    _DataItem.PropertyChanged -= new PropertyChangedEventHandler(_DataItem_PropertyChanged);
                }
                _DataItem = value;
                if (_DataItem != null)
                {
                    _DataItem.PropertyChanged += new PropertyChangedEventHandler(_DataItem_PropertyChanged);
                }
            }
        }

        public DataItem UnitDataItem
        {
            get
            {
                return _UnitDataItem;
            }
            set
            {
                if (_UnitDataItem != null)
                {
                    // A failed unsubscribe is only logged, and the new item is still assigned and
                    // hooked up.
                    try
                    {
                        _UnitDataItem.PropertyChanged -= new PropertyChangedEventHandler(_UnitDataItem_PropertyChanged);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception Captured", ex);

                    }
                }
                _UnitDataItem = value;
                if (_UnitDataItem != null)
                {
                    _UnitDataItem.PropertyChanged += new PropertyChangedEventHandler(_UnitDataItem_PropertyChanged);

                    // Unit is seeded from the new item only when its Value is non-null. Otherwise,
                    // and when the item is set to null, Unit keeps its previous text until a later
                    // Value change.
                    if (_UnitDataItem.Value != null)
                    {
                        Unit = _UnitDataItem.Text;
                    }
                }
            }
        }

        public DataItem LabelDataItem
        {
            get
            {
                return _LabelDataItem;
            }
            set
            {
                if (_LabelDataItem != null)
                {
                    try
                    {
                        _LabelDataItem.PropertyChanged -= new PropertyChangedEventHandler(_LabelDataItem_PropertyChanged);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception Captured", ex);

                    }
                }
                _LabelDataItem = value;
                // Unlike UnitDataItem, Label is not seeded here. It changes only on the new item's
                // next Value change.
                if (_LabelDataItem != null)
                {
                    _LabelDataItem.PropertyChanged += new PropertyChangedEventHandler(_LabelDataItem_PropertyChanged);
                }
            }
        }

        public string Label
        {
            get
            {
                return _Label;
            }
            set
            {
                _Label = value;
                // The notification is raised on every assignment, even when the text is unchanged.
                OnPropertyChanged("Label");
            }
        }

        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                _Checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public Brush background
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
                OnPropertyChanged("background");
            }
        }

        /// <summary>
        /// All three backing fields start null, so these setter calls neither attach nor remove any
        /// handler.
        /// </summary>
        public ControlDataItem()
        {
            UnitDataItem = null;
            DataItem = null;
            LabelDataItem = null;
        }

        /// <summary>
        /// Only "Value" changes are forwarded, renamed as "Text", so bindings on Text re-read after
        /// the source value changes.
        /// </summary>
        void _DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                OnPropertyChanged("Text");
            }
        }


        void _UnitDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // The text comes from the sender, not the field. If the sender is not a DataItem,
                // the event is ignored and Unit is unchanged.
                DataItem item = sender as DataItem;
                if (item != null)
                {
                    Unit = item.Text;
                }
            }
        }

        void _LabelDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // As with Unit, a sender that is not a DataItem leaves Label unchanged.
                DataItem item = sender as DataItem;
                if (item != null)
                {
                    Label = item.Text;
                }
            }
        }

    }
}
