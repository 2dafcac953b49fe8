/*
 * Declares a control with a replaceable control collection, added to by definition and removed
 * from by name.
 */
using UIP.Common;

namespace UIP.UI
{
    public interface IContainerControl
    {
        ControlCollection ControlList { get; set; }
        void AddControl(ControlDefinition controlDefinition);
        void RemoveControl(string name);
    }
}
