using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Localization;
using UIP.Network;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Layout styles a control can take: Plain, Line (caption and value on one row), Wave (caption
    /// above the value) and TextUnit (value with its unit).
    /// </summary>
    public enum ControlStyle
    {
        Plain,
        Line,
        Wave,
        TextUnit
    }

    /// <summary>
    /// Base of the UIP controls: a content control bound to a definition, a widget controller and a
    /// device. Initialize subscribes OnCultureChanged to the device's language changes and
    /// Dispose removes it again. A control placed in XAML without a definition builds its own
    /// from ControlName, ControlLabel and IncludeIf through CreateControlDefinition.
    /// </summary>
    public abstract class Control : UserControl, IControl, IControlEx, ILocalizable, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ControlTypeProperty = DependencyProperty.Register("ControlType",
            typeof(ControlStyle), typeof(Control), new PropertyMetadata(ControlStyle.Plain));

        /// <summary>
        /// Start true, as WPF's own IsEnabled and Visibility do.
        /// </summary>
        private bool _Enabled = true;
        private bool _Visible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public ControlDefinition Definition { get; set; }

        public IWidgetController Controller { get; set; }

        public IDevice Device { get; set; }

        public IUIPContainer Container { get; set; }

        public ControlStyle ControlType
        {
            get { return (ControlStyle)GetValue(ControlTypeProperty); }
            set { SetValue(ControlTypeProperty, value); }
        }

        public string ControlName { get; set; }

        public string ControlLabel { get; set; }

        public string IncludeIf { get; set; }

        /// <summary>
        /// May be set from any thread; the UI update is marshalled with a blocking Invoke.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.IsEnabled = value; }));
                }
                else
                {
                    this.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// False maps to Collapsed, so a hidden control gives up its layout space.
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }));
                }
                else
                {
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The device runs Initialize again when an IncludeIf feature changes, so the language
        /// handler is removed before it is added and stays single.
        /// </summary>
        public virtual void Initialize()
        {
            if (Definition == null)
            {
                Definition = CreateControlDefinition();
            }

            if (Device != null && Device.ResourceProvider != null)
            {
                Device.ResourceProvider.LanguageChanged -= OnCultureChanged;
                Device.ResourceProvider.LanguageChanged += OnCultureChanged;
            }
        }

        /// <summary>
        /// Builds a definition for a control that has none. The base has no definition type of its
        /// own and returns null.
        /// </summary>
        public virtual ControlDefinition CreateControlDefinition()
        {
            return null;
        }

        /// <summary>
        /// Applies the layout of the current ControlType. Subclasses call it once ControlType is
        /// set; the base has nothing to lay out.
        /// </summary>
        protected virtual void ApplyControlState()
        {
        }

        public virtual void OnCultureChanged(string culture)
        {
        }

        public virtual void Close()
        {
            if (Device != null)
            {
                Device.RemoveControl(this);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Device is cleared after the language handler is removed and the control is taken off the
        /// device, so a repeated call skips both.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (Device != null)
                {
                    if (Device.ResourceProvider != null)
                    {
                        Device.ResourceProvider.LanguageChanged -= OnCultureChanged;
                    }
                    Device.RemoveControl(this);
                    Device = null;
                }
                Controller = null;
                Container = null;
            }
        }

        #endregion
    }
}
