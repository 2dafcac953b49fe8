/*
 * Declares a factory that builds UI pieces from definitions. Widgets need a container, a device
 * and a container control. Controls are created, or existing ones initialized, against a widget
 * controller and a container control.
 */
using System.Windows;
using UIP.Common;
using UIP.Network;
using UIP.Localization;

namespace UIP.UI
{
    public interface IControlFactory
    {
        IWidget CreateWidget(IUIPContainer uipContainer,IDevice device, IContainerControl containerControl, ControlDefinition controlDefinition);

        IControl CreateControl(IWidgetController widget, IContainerControl containerControl, ControlDefinition controlDefinition);

        IControl InitializeControl(IControl uiElement, IWidgetController widget, IContainerControl containerControl, ControlDefinition controlDefinition);

        int GetTabOrder();
    }
}
