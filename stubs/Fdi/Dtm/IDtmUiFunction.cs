// Stand-in for the FDI host API (namespace Fdi.Dtm.Ui), written from the project's callers.
using System;
using System.Globalization;
using Fdi.DeviceAccess;
using Fdi.Frame;

namespace Fdi.Dtm.Ui
{
    /// <summary>
    /// Given by the host in Init; the UIP calls it to ask the host to close it.
    /// </summary>
    public delegate void CloseMeRequestHandler();

    /// <summary>
    /// Given by the host in BeginClose; the UIP may report close progress through it.
    /// </summary>
    public delegate void ProgressCallback(ProgressInfo progressInfo);

    /// <summary>
    /// Host context handed to Init. Opaque to the UIP.
    /// </summary>
    public class Context
    {
    }

    /// <summary>
    /// Actions specific to the application. Opaque to the UIP.
    /// </summary>
    public interface IApplicationSpecificActions
    {
    }

    /// <summary>
    /// Standard actions. Opaque to the UIP.
    /// </summary>
    public interface IStandardActions
    {
    }

    /// <summary>
    /// What a UIP implements for the host. The host calls Init once, and to close calls
    /// BeginClose, waits for its callback, then EndClose.
    /// </summary>
    public interface IDtmUiFunction
    {
        string SystemGuiLabel { get; set; }

        TraceEventTypes TraceLevel { get; set; }

        IApplicationSpecificActions CustomActions { get; }

        IStandardActions StandardActions { get; }

        void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequest, Context context, RegionInfo regionInfo, CultureInfo cultureInfo);

        IAsyncResult BeginClose(ProgressCallback progressCallback, AsyncCallback callback, object asyncState);

        void EndClose(IAsyncResult asyncResult);
    }
}
