using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UIP.Common;
using UIP.Localization;
using UIP.Network;
using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// Implements IControl interface.
    /// </summary>
    public class MethodPageLayout : ContentControl, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        /// <summary>
        /// Enabled
        /// </summary>
        public Boolean _Enabled = false;

        /// <summary>
        /// Visible
        /// </summary>
        public Boolean _Visible = false;

        /// <summary>
        /// Gets or sets the IUIPContainer instance to which this control belongs.
        /// </summary>
        /// <value>
        /// The IUIPContainer instance to which this control belongs.
        /// </value>
        public IUIPContainer Container { get; set; }

        /// <summary>
        /// Gets or sets the control definition associated with this control.
        /// </summary>
        /// <value>
        /// The control definition associated with this control.
        /// </value>
        public ControlDefinition Definition { get; set; }

        /// <summary>
        /// Gets or sets the IWidgetController assciated with this control.
        /// </summary>
        /// <value>
        /// The IWidgetController
        /// </value>
        public IWidgetController Controller { get; set; }

        /// <summary>
        /// Gets or sets the Device instance associated with this control.
        /// </summary>
        /// <value>
        /// The Device instance associated with this control.
        /// </value>
        public IDevice Device { get; set; }

        /// <summary>
        /// Gets or sets the control's disabled state.
        /// </summary>
        /// <value>
        /// <c>false</c> if control is enabled, <c>true</c> if control is disabled.
        /// </value>
        public Boolean Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                // Stored before marshalling, so the getter returns the requested value at once.
                // Off-thread callers block until IsEnabled is set.
                this._Enabled = value;
                //if calling from the Non UI thread get the UI thread
                //dispatcher to invoke.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        this.IsEnabled = value;
                    }));
                    return;
                }

                this.IsEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibilty status of the control.
        /// </summary>
        /// <value>
        /// <c>false</c> if control is hidden, <c>true</c> if control is shown.
        /// </value>
        public Boolean Visible
        {
            get
            {
                return this._Visible;
            }

            set
            {
                {
                    // Stored before marshalling. Collapsed, not Hidden, so a hidden page takes no
                    // layout space.
                    this._Visible = value;
                    //if calling from the Non UI thread get the UI thread
                    //dispatcher to invoke.
                    if (!this.Dispatcher.CheckAccess())
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            //use the ternary operator to set visibltiy
                            //based on the input value.
                            this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                        }));
                        return;
                    }

                    //use the ternary operator to set visibltiy
                    //based on the input value.
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of controls gauranteed to have been initialized at the point in time when this control is initalized.
        /// </summary>
        /// <value>
        /// The list of controls.
        /// </value>
        public ControlCollection ControlList { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MethodPageLayout()
        {
            // Created here so the list is never null before Dispose.
            this.ControlList = new ControlCollection();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public void Initialize()
        {
            // A definition that is not a MethodPageDefinition leaves the content empty.
            MethodPageDefinition pageDefn = this.Definition as MethodPageDefinition;
            this.BuildLayout(pageDefn);
        }

        private void BuildLayout(MethodPageDefinition pageDefn)
        {
            if (pageDefn != null)
            {
                // Only the first child of View is used, and only if it is a LayoutDefinition. Any
                // further children are ignored.
                LayoutDefinition layoutDefn = pageDefn.View.Children.FirstOrDefault() as LayoutDefinition;
                if (layoutDefn != null)
                {
                    // The factory builds the layout with this control as its container.
                    IControl layout = this.Device.ControlFactory.CreateControl(this.Controller, this, layoutDefn);
                    // Replaces any previous content, so calling Initialize again rebuilds the
                    // layout.
                    this.Content = layout;
                }
            }
        }

        /// <summary>
        /// Adds a control to this container.
        /// </summary>
        /// <param name="controlDefinition">The control definition of the control to be added.</param>
        public void AddControl(ControlDefinition controlDefinition)
        {
        }

        /// <summary>
        /// Removes a control from this container.
        /// </summary>
        /// <param name="name">the element name attribute</param>
        public void RemoveControl(string name)
        {

        }

        /// <summary>
        /// Closes this control.
        /// </summary>
        public void Close()
        {
            // Removal from the device is left to the Device.
            Device.RemoveControl(this);
        }

        ///<inheritdoc/>
        public void OnCultureChanged(string culture)
        {
        }

        /// <summary>
        /// Releases the resources associated with this class instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposable)
        {
            if (disposable)
            {
                // Set to null after disposal, so a repeated Dispose skips it.
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }
                // Device is cleared after removal, so a repeated Dispose does not remove the
                // control again.
                if (this.Device != null)
                {
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
    }
}
