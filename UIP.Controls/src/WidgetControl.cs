using System;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Network;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Base of the widgets: a user control that owns a widget controller. Initialize creates the
    /// controller (CreateDeviceWidget, else a plain WidgetController), hands it the widget
    /// definition and itself, and takes the widget name from the definition; it does not call
    /// Controller.Initialize, which the widget does once its layout is known. Child controls
    /// created through the factory are registered in ControlList and with the controller.
    /// </summary>
    public class WidgetControl : UserControl, IWidget, IControl, IContainerControl, IControlEx
    {
        private bool _Enabled = true;
        private bool _Visible = true;

        public WidgetControl()
        {
            ControlList = new ControlCollection();
            EnableCloseWidget = true;
        }

        #region Public Properties

        public ControlDefinition Definition { get; set; }

        public IWidgetController Controller { get; set; }

        public IDevice Device { get; set; }

        public IUIPContainer Container { get; set; }

        public ControlCollection ControlList { get; set; }

        public string WidgetName { get; set; }

        public bool EnableCloseWidget { get; set; }

        /// <summary>
        /// True while any item of the widget holds a value not yet written to the device.
        /// </summary>
        public bool IsDirty
        {
            get { return Controller != null && Controller.IsDirty; }
        }

        /// <summary>
        /// May be set from any thread; the UI update is marshalled with a blocking Invoke.
        /// </summary>
        public bool Enabled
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

        public bool Visible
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

        #endregion

        #region Initialization

        /// <summary>
        /// Definition, Device and Container must be set first, as the factory does.
        /// </summary>
        public virtual void Initialize()
        {
            Controller = CreateDeviceWidget();
            if (Controller == null)
            {
                Controller = Container != null ? new WidgetController(Device, Container) : new WidgetController(Device);
            }

            WidgetDefinition widgetDefinition = Definition as WidgetDefinition;
            if (widgetDefinition != null)
            {
                Controller.Definition = widgetDefinition;
            }
            Controller.Widget = this;

            if (Definition != null)
            {
                WidgetName = Definition.Name;
            }
        }

        /// <summary>
        /// Returns the controller this widget needs, or null for a plain WidgetController.
        /// </summary>
        protected virtual IWidgetController CreateDeviceWidget()
        {
            return null;
        }

        #endregion

        #region IContainerControl Members

        /// <summary>
        /// Creates the control through the device's factory, which registers it in ControlList and
        /// with the controller, and shows it as the widget's content.
        /// </summary>
        public virtual void AddControl(ControlDefinition controlDefinition)
        {
            IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);
            if (control != null)
            {
                Content = control;
            }
        }

        public virtual void RemoveControl(string name)
        {
            if (ControlList != null && ControlList.Contains(name))
            {
                IControl control = ControlList[name];
                ControlList.Remove(name);
                if (Content == control)
                {
                    Content = null;
                }
            }
        }

        #endregion

        #region IWidget Members

        /// <summary>
        /// This widget shows no header; a widget that has one overrides this.
        /// </summary>
        public virtual void SetHeaderLabel(string str)
        {
        }

        /// <summary>
        /// Nothing to ask of a host here; a widget hosted where it can be closed overrides this.
        /// </summary>
        public virtual void OnRequestCloseDeviceWidget()
        {
        }

        public virtual void CancelChanges()
        {
            if (Controller != null)
            {
                Controller.CancelChanges();
            }
        }

        /// <summary>
        /// Writes the edited (hot) items; true when the device accepted them.
        /// </summary>
        public virtual bool Save()
        {
            if (Controller == null)
            {
                return false;
            }
            return FDAStatusCode.IsGood(Controller.WriteHotItems());
        }

        public virtual bool PrepareToClose()
        {
            return true;
        }

        /// <summary>
        /// Stops the controller's subscriptions and pending requests; nothing is disposed here.
        /// </summary>
        public virtual void Close()
        {
            if (Controller != null)
            {
                Controller.Close();
            }
        }

        /// <summary>
        /// Not safe while edits are unsaved; status is left for the caller to fill.
        /// </summary>
        public virtual bool IsItSafeToClose(ref string status)
        {
            return !IsDirty;
        }

        public virtual void ActivateWidget()
        {
            if (Controller != null)
            {
                Controller.WidgetActivate();
            }
        }

        public virtual void DeactivateWidget()
        {
            if (Controller != null)
            {
                Controller.WidgetDeactivate();
            }
        }

        /// <summary>
        /// The controller calls this, from any thread, once the widget's first values are in.
        /// </summary>
        public virtual void SetEnableState(bool state)
        {
            Enabled = state;
        }

        public void SetParentWindow(Window window)
        {
            if (Controller != null)
            {
                Controller.SetParentWindow(window);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The widget owns its controller: it is taken off the device and disposed, which also
        /// disposes the controls registered with it.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (ControlList != null)
                {
                    ControlList.Dispose();
                    ControlList = null;
                }
                if (Controller != null)
                {
                    if (Device != null)
                    {
                        Device.RemoveWidget(Controller);
                    }
                    Controller.Dispose();
                    Controller = null;
                }
                Device = null;
                Container = null;
            }
        }

        #endregion
    }
}
