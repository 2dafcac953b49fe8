using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Fdi.Dtm;
using Fdi.Dtm.Ui;
using Fdi.StandIn;

namespace UIP.Host
{
    /// <summary>
    /// Does the FDI host's part and no more: loads the UIP assembly named by the first argument
    /// (UIP.VT5 without one, or FSx4xx_MV_Calculations_UIP.Control), creates the class marked
    /// [UIPActivationClass], calls Init with the stand-in device access and frame, shows it, and
    /// on its close request calls BeginClose, then EndClose once the close has completed.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application application = new Application();
            Assembly uip = Assembly.Load(args.Length > 0 ? args[0] : "UIP.VT5");
            Type start = uip.GetTypes().Single(type => type.GetCustomAttribute<UIPActivationClassAttribute>() != null);
            IDtmUiFunction function = (IDtmUiFunction)Activator.CreateInstance(start);
            Window window = new Window() { Title = "UIP host", Content = function, Width = 900, Height = 700 };

            CloseMeRequestHandler closeRequest = () =>
            {
                function.BeginClose(null, result => window.Dispatcher.BeginInvoke((Action)(() =>
                {
                    function.EndClose(result);
                    window.Close();
                })), null);
            };
            function.Init(new StandInDeviceAccess(), new StandInFrame(), closeRequest, new Context(), RegionInfo.CurrentRegion, CultureInfo.CurrentUICulture);

            application.Run(window);
        }
    }
}
