/*
 * A WPF panel that shows the unit text of two data items, pressure and temperature, in two text
 * blocks. Initialize runs the base setup and the converter, copies the Enabled flag from the
 * definition, and then asks the Controller for bindable items and subscribes to their
 * PropertyChanged events. Each handler reacts to a new Value by writing the item's formatted text
 * into its label on the UI thread. Dispose detaches both handlers and disposes both items.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Controls;
using UIP.Data;
using System.CodeDom.Compiler;
using MvCalcs;

namespace UIP.VT5.Views
{
    /// <summary>
    /// single panel control
    /// </summary>
    public partial class UnitControl : DataControl
    {
        /// <summary>
        /// Holds the bound pressure item. It stays null when the controller returns no item, and
        /// every use checks for that.
        /// </summary>
        private DataItem _PressureItem = null;
        private DataItem _TemperatureItem = null;


        public UnitControl() : base()
        {
            InitializeComponent();
            
        }

        public override void Initialize()
        {
            base.Initialize();

            // InitializeControl
            this.InitializeConverter();
            this.Enabled = Definition.Enabled;

            // hok up unit labels
            var itemDefintion = Definition as UnitItemControlDefinition;
            SetUnitDataItems(itemDefintion);

        }

        private void SetUnitDataItems(UnitItemControlDefinition itemDefintion)
        {
            // pressure
            _PressureItem = Controller.GetOrCreateBindableDataItem(itemDefintion.PressureItem);
            if (_PressureItem != null)
            {
                _PressureItem.PropertyChanged += OnPressurePropertyChanged;
            }

            // temperature
            _TemperatureItem = Controller.GetOrCreateBindableDataItem(itemDefintion.TemperatureItem);
            if (_TemperatureItem != null)
            {
                _TemperatureItem.PropertyChanged += OnTemperaturePropertyChanged;
            }
        }

        private void OnPressurePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var item = sender as DataItem;

            if (null == item)
            {
                return;
            }

            // Only a change of Value refreshes the label, and other property notifications are
            // ignored.
            if (e.PropertyName == "Value")
            {
                EnumDataItem enumItem = item as EnumDataItem;

                // Invoke runs the assignment on the control's dispatcher thread and waits for it
                // to finish, so the label can be updated even when the event comes from another
                // thread.
                Dispatcher.Invoke(new Action(() => txtPressureUnit.Text = enumItem.GetFormatedText()));
            }
        }
        private void OnTemperaturePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var item = sender as DataItem;

            if (null == item)
            {
                return;
            }
            if (e.PropertyName == "Value")
            {
                EnumDataItem enumItem = item as EnumDataItem;

                Dispatcher.Invoke(new Action(() => txtTempUnit.Text = enumItem.GetFormatedText()));
            }
        }
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                // release managed resources
                if (_PressureItem != null)
                {
                    // The handler is detached before disposal so that the item no longer calls
                    // back into this control.
                    _PressureItem.PropertyChanged -= OnPressurePropertyChanged;
                    _PressureItem.Dispose();
                }
                if (_TemperatureItem != null)
                {
                    _TemperatureItem.PropertyChanged -= OnTemperaturePropertyChanged;
                    _TemperatureItem.Dispose();
                }

                Resources.Clear();

            }
            // The base class is always called, whether or not managed resources were released
            // here.
            base.Dispose(isDisposable);
        }
    }
}
