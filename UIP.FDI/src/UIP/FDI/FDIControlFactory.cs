using System.Windows;
using System.Windows.Controls;
using UIP.Configuration;
using UIP.Controls;

namespace UIP.FDI
{
    /// <summary>
    /// Maps element definitions to data templates held in the resources of ResourceElement.
    /// </summary>
    public class FDIControlFactory : DeviceControlFactory
    {
        /// <summary>
        /// Gets or sets the resource element.
        /// </summary>
        /// <value>The resource element.</value>
        public static System.Windows.FrameworkElement ResourceElement
        {
            get;
            set;
        }

        /// <summary>
        /// Selects the device control template based upon the passed configuration item.
        /// </summary>
        /// <param name="item">The default rendering item.</param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item)
        {
            if (item != null && item is ElementDefinition)
            {
                ElementDefinition element = item as ElementDefinition;
                // The resource key is the element's TypeOf value. The result is null if no resource
                // has that key or the resource is not a DataTemplate.
                return ResourceElement.TryFindResource(element.TypeOf) as DataTemplate;
            }

            // Null lets WPF fall back to its default template for items that are not element
            // definitions.
            return null;
        }
    }
}
