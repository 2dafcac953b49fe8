using System;
using System.Globalization;

namespace UIP.Data
{
    /// <summary>
    /// Compares item values as the given data type ("Float", "Int32", "String", ...).
    /// </summary>
    public class ValueComparer
    {
        private readonly string _DataType;

        public ValueComparer(string dataType)
        {
            _DataType = dataType;
        }

        /// <summary>
        /// 0 when both values are equal for the data type. Numbers compare by value, dates by
        /// time, anything else (a number entry that does not parse too) by its text; null equals
        /// only null.
        /// </summary>
        public int Comapre(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null && b == null) ? 0 : (a == null ? -1 : 1);
            }

            switch (_DataType)
            {
                case "Float":
                case "Double":
                    double p, q;
                    if (double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out p)
                        && double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out q))
                    {
                        return p.CompareTo(q);
                    }
                    break;
                case "Date":
                case "Time":
                    if (a is DateTime && b is DateTime)
                    {
                        return ((DateTime)a).CompareTo((DateTime)b);
                    }
                    break;
                case "String":
                case "Ascii":
                case "Packed":
                    break;
                default:
                    decimal x, y;
                    if (decimal.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out x)
                        && decimal.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                    {
                        return x.CompareTo(y);
                    }
                    break;
            }
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True when value lies within [min, max]; the bounds are the configuration's strings, and
        /// an empty bound sets no limit.
        /// </summary>
        public static bool IsValueWithInRange<T>(T value, string min, string max) where T : IComparable
        {
            if (!string.IsNullOrWhiteSpace(min) && value.CompareTo(Convert.ChangeType(min, typeof(T), CultureInfo.InvariantCulture)) < 0)
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(max) && value.CompareTo(Convert.ChangeType(max, typeof(T), CultureInfo.InvariantCulture)) > 0)
            {
                return false;
            }
            return true;
        }
    }
}
