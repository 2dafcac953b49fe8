/*
 * Builds UI elements from configuration definitions by finding a DataTemplate in the application
 * resources under the definition's TypeOf key. CreateWidget loads a template and gives the element
 * its container, definition and device, then initializes it and registers its controller with the
 * device. CreateControl loads a template, gives container controls continuing tab navigation and
 * passes the element to InitializeControl. InitializeControl wires the element to its parent
 * container and widget, initializes it and then applies the enable and visible rules. GetTabOrder
 * hands out increasing numbers from one static counter that all instances share.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

using UIP.Common;

using UIP;
using UIP.UI;


namespace UIP.Controls
{
    public class DeviceControlFactory : IControlFactory
    {
        //static fields
        static int _TabOrder = 10000;
        static object _LockObject = new object();

        /// <summary>
        /// The lock makes the read and the increment a single step, so concurrent callers on any
        /// instance get distinct numbers. The first call returns 10000 and the next returns 10001.
        /// </summary>
        public int GetTabOrder()
        {
            lock (_LockObject)
            {
                return _TabOrder++;
            }
        }

        /// <summary>
        /// Returns null for null or non-ElementDefinition items, or when the TypeOf key is absent
        /// from application resources.
        /// </summary>
        public virtual DataTemplate SelectTemplate(object item)
        {
            if (item != null &&  item is UIP.Configuration.ElementDefinition)
            {
                UIP.Configuration.ElementDefinition definition = item as UIP.Configuration.ElementDefinition;
                if (definition == null)
                {
                    Log.Error("ElementDefinition is not found");
                    return null;
                }

                // TryFindResource returns null instead of throwing when the key is missing, and a
                // resource that is not a DataTemplate also gives null through the as cast.
                return Application.Current.TryFindResource(definition.TypeOf) as DataTemplate;
            }
            return null;
        }
        
        public IWidget CreateWidget(UIP.UI.IUIPContainer uipContainer, UIP.Network.IDevice device, IContainerControl uipContainerControl, ControlDefinition controlDefinition)
        {
            Debug.Assert(Application.Current != null);
            Debug.Assert(controlDefinition != null);

            // A missing template, or content that is not a UIElement, is logged and returns null
            // before the device is touched.
            DataTemplate template = this.SelectTemplate(controlDefinition);
            if (template == null)
            {
                Log.Error(string.Format("ControlFactory::CreateWidget: DataTemplate is not found. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                return null;
            }
            UIElement element = template.LoadContent() as UIElement;
            if (element == null)
            {
                Log.Error(string.Format("ControlFactory::CreateWidget:Failed to load DataTemplate. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                return null;
            }


            // IControlEx is optional, and elements without it get no container.
            if (element is IControlEx)
            {
                (element as IControlEx).Container = uipContainer;
            }

            if (element is UIP.UI.IControl)
            {
                UIP.UI.IControl control = element as UIP.UI.IControl;
                // Definition and Device are set before Initialize because initialization reads
                // them, as CheckBoxControl.Initialize does.
                control.Definition = controlDefinition;
                control.Device = device;


                if (uipContainerControl != null && uipContainerControl.ControlList != null)
                {
                    uipContainerControl.ControlList.Add(control);
                }

                control.Initialize();
                // The control's Controller is registered with the device only after Initialize has
                // finished.
                device.AddWidget(control.Controller);

                return element as UIP.UI.IWidget;
            }

            Log.Error(string.Format("ControlFactory::CreateWidget:Control is not a IControl: Name = {0}, type = {1}", controlDefinition.Name, controlDefinition.TypeOf));

            return null;
        }

        /// <summary>
        /// Precedence from lowest to highest is Definition.Enabled, then Access, then EnableIf.
        /// Example: Enabled true, Access "Read" and a matching EnableIf give true, and with no
        /// EnableIf the result is false. Access values other than Read and ReadWrite leave
        /// Definition.Enabled in place.
        /// </summary>
        public virtual void ApplyEnableRule(UIP.UI.IControl UIPControl)
        {
            if (UIPControl == null)
            {
                return;
            }

            if (UIPControl.Definition == null)
            {
                return;
            }

            UIPControl.Enabled = UIPControl.Definition.Enabled;

            //When the Access attribute is defined, the Enable illustrates the control read-only or read-write mode
            //Otherwise, Enable defines thesefull Enabled attribute
            if (!string.IsNullOrEmpty(UIPControl.Definition.Access))
            {
                if (UIPControl.Definition.Access == "Read")
                {
                    UIPControl.Enabled = false;
                }

                if (UIPControl.Definition.Access == "ReadWrite")
                {
                    UIPControl.Enabled = true;
                }
            }

            //EnableIf conditions override the above mode
            //if the device's featureset matches the EnableIf list
            if (!string.IsNullOrWhiteSpace(UIPControl.Definition.EnableIf))
            {
                UIPControl.Enabled = UIPControl.Device.IsFeatureSetMatch(UIPControl.Definition.EnableIf);
            }
        }

        /// <summary>
        /// Definition.Visible applies unless VisibleIf is set, and then the feature-set match alone
        /// decides. Example: Visible false with a matching VisibleIf gives true.
        /// </summary>
        public void ApplyVisibleRule(UIP.UI.IControl UIPControl)
        {
            if (UIPControl == null)
            {
                return;
            }

            if (UIPControl.Definition == null)
            {
                return;
            }


            UIPControl.Visible = UIPControl.Definition.Visible;

            //if the device's featureset matches the VisibleIf list
            if (!string.IsNullOrWhiteSpace(UIPControl.Definition.VisibleIf))
            {
                UIPControl.Visible = UIPControl.Device.IsFeatureSetMatch(UIPControl.Definition.VisibleIf);
            }
        }


        /// <summary>
        /// Initialize an user control element
        /// </summary>
        public UIP.UI.IControl InitializeControl(UIP.UI.IControl element, IWidgetController widget, IContainerControl containerControl, ControlDefinition controlDefinition)
        {
            UIElement uiElement = element as UIElement;
            try
            {
                // A control inside a container control takes that parent's Container. With no
                // parent, or a parent that is not IControlEx, Container is left unchanged.
                if (uiElement is IControlEx)
                {
                    IControlEx ctrlElement = (uiElement as IControlEx);
                    if (containerControl != null)
                    {
                        IControlEx parentControlEx = (containerControl as IControlEx);
                        if (parentControlEx != null)
                        {
                            ctrlElement.Container = parentControlEx.Container;
                        }
                    }

                }

                if (uiElement is UIP.UI.IControl)
                {
                    UIP.UI.IControl ctrlElement = uiElement as UIP.UI.IControl;

                    // Definition, Controller and Device are set before Initialize reads them.
                    // Device comes from the widget, so a null widget throws here and the catch
                    // below logs it.
                    ctrlElement.Definition = controlDefinition;
                    ctrlElement.Controller = widget;
                    ctrlElement.Device = widget.Device;

                    // Adding is skipped when the container's list already reports the definition's
                    // name as present.
                    if (containerControl != null && !containerControl.ControlList.Contains(ctrlElement.Definition.Name))
                    {
                        containerControl.ControlList.Add(ctrlElement);
                    }

                    widget.AddControl(ctrlElement);

                    ctrlElement.Initialize();
                    // Rule registration and the enable and visible rules run after Initialize, so
                    // the values they set on Enabled and Visible are the final ones this method
                    // leaves.
                    ctrlElement.Device.RegisterControlWithRule(ctrlElement);

                    ApplyEnableRule(ctrlElement);
                    ApplyVisibleRule(ctrlElement);
                }
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Failed to InitializeControl. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf), ex);
            }
            // The element is returned even after a caught failure, so a caller may get a control
            // that is only partly initialized. The result is null when the element is not an
            // IControl.
            return uiElement as UIP.UI.IControl;
        }

        public UIP.UI.IControl CreateControl(IWidgetController widget, IContainerControl uipContainer, ControlDefinition controlDefinition)
        {
            try
            {
                DataTemplate template = this.SelectTemplate(controlDefinition);
                if (template == null)
                {
                    Log.Error(string.Format("DataTemplate is not found. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));

                    return null;
                }
                UIElement element = template.LoadContent() as UIElement;
                if (element == null)
                {
                    Log.Error(string.Format("Failed to load DataTemplate. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                    return null;
                }

                //Create control and register with parent widget
                //if this is a container control, set its tab navigation behavior to continue
                if (element is IContainerControl && element != null)
                {
                    // With Continue, Tab moves through the container's children and then on to the
                    // elements after it, instead of stopping or cycling inside the container.
                    KeyboardNavigation.SetTabNavigation(element, KeyboardNavigationMode.Continue);
                }

                return this.InitializeControl(element as UIP.UI.IControl, widget, uipContainer, controlDefinition);
            }
            catch (Exception ex)
            {
                // Any exception in lookup, loading or setup is logged, and the method returns
                // null.
                Log.Error(string.Format("Failed to CreateControl. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf), ex);
            }
            return null;
        }
    }
}
