/*
 * Declares a disposable UI control linked to a definition, a widget controller and a device, with
 * settable Enabled and Visible state and Initialize and Close calls.
 */
using UIP.Common;
using UIP.UI;

namespace UIP.UI
{
    public interface IControl : System.IDisposable
    {
        UIP.Common.ControlDefinition Definition { get; set; }

        UIP.UI.IWidgetController Controller { get; set; }



        UIP.Network.IDevice Device { get; set; }

        bool Enabled
        {
            get;
            set;
        }

        bool Visible
        {
            get;
            set;
        }

        void Initialize();

        void Close();
    }
}
