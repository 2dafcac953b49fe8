// Stand-in for the FDI host API (namespace Fdi.Frame), written from the project's callers.
// The host implements these; Fdi.StandIn.StandInFrame is this repo's plain one.
using System.Windows;

namespace Fdi.Frame
{
    /// <summary>
    /// The host window the UIP runs in.
    /// </summary>
    public interface IFrame
    {
        IFrameUi FrameUi { get; }
    }

    /// <summary>
    /// User-interface services of the host.
    /// </summary>
    public interface IFrameUi
    {
        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image);
    }
}
