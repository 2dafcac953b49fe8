using UIP.UI;

namespace UIP.Controls
{
    /// <summary>
    /// A control that carries the IUIPContainer. The factory sets it on a widget before Initialize,
    /// and a child takes it from its parent container control.
    /// </summary>
    public interface IControlEx
    {
        IUIPContainer Container { get; set; }
    }
}
