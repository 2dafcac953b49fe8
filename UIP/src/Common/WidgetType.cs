/*
 * Defines two widget type names as string constants and nothing else.
 */
namespace UIP.Common
{
    public class WidgetType
    {
        public const string MethodWidget = "MethodWidget";
        public const string Widget = "Widget";
    }
}
