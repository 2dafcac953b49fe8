/*
 * Declares a disposable widget with a header label, dirty state, saving or cancelling of changes,
 * activation and closing.
 */
using System;
using System.Windows;
using UIP.Common;

namespace UIP.UI
{
    public interface IWidget : System.IDisposable
    {
        void SetHeaderLabel(string str);

        bool EnableCloseWidget { set; get; }

        bool IsDirty { get; }

        void OnRequestCloseDeviceWidget();

        void CancelChanges();

        bool Save();

        bool PrepareToClose();

        void Close();

        /// <summary>
        /// status is passed by ref, so the method can hand back a replacement string alongside its
        /// bool answer.
        /// </summary>
        bool IsItSafeToClose(ref string status);

        void ActivateWidget();

        void DeactivateWidget();

        string WidgetName { get; set; }
        ControlDefinition Definition { get; set; }

        void SetEnableState(bool state);

        void SetParentWindow(Window window);
    }
}
