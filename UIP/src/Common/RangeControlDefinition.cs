/*
 * A range control definition with exactly the fields of LineControlDefinition.
 */
namespace UIP.Common
{
    [System.Serializable]
    public class RangeControlDefinition : LineControlDefinition
    {
    }
}
