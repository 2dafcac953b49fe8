/*
 * Declares one page of a wizard flow, linked to its wizard, widget controller, page definition and
 * wizard container, with enter, leave and re-enter steps.
 */
using System.Windows;
using UIP.Common;

namespace UIP.UI
{
    public interface IMethodPage: System.IDisposable
    {
        IWizard Wizard { get; set; }

        IWidgetController Controller { get; set; }

        MethodPageDefinition PageDefinition { get; set; }

        IWizardContainer WizardContainer { get; set; }

        void Enter();

        void Leave();

        void ReEnter();

        /// <summary>
        /// Next, cancel and finish each take a callback, while OnBack takes none.
        /// </summary>
        void OnNext(LoadNextCallback nextCallback);

        void OnBack();

        void OnCancel(LoadCancelCallback cancelCallback);

        void OnFinish(LoadNextCallback finishCallback);

        void WidgetClosing();

        void GetFlow(UIP.UI.GenericCallback callback);
    }
}
