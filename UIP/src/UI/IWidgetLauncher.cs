using System.Windows.Controls;

namespace UIP.UI
{
    /// <summary>
    /// Shows widgets by the name of their definition: in the launcher's own place for the widget,
    /// or in a given content holder.
    /// </summary>
    public interface IWidgetLauncher
    {
        void Launch(string widgetName);

        void Launch(string widgetName, ContentControl contentHolder);

        void Remove(string widgetName);

        void RemoveAll();
    }
}
