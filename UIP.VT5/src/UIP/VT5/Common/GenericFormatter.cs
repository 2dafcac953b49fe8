using System;
using System.Globalization;
using UIP.Localization;

namespace UIP.VT5.Common
{
    /// <summary>
    /// The formatter the UI configuration registers as "Generic", which the device falls back to
    /// for every formatter name it does not know (each item's is its data type). A value shows as
    /// its own text, or by the format string when one is given and the value takes one, in the
    /// current culture; no value shows as empty.
    /// </summary>
    public class GenericFormatter : FormatterBase, IValueFormatter
    {
        public string Format(object value, string formatString)
        {
            if (value == null)
            {
                return string.Empty;
            }
            IFormattable formattable = value as IFormattable;
            if (!string.IsNullOrEmpty(formatString) && formattable != null)
            {
                return formattable.ToString(formatString, CultureInfo.CurrentCulture);
            }
            return value.ToString();
        }
    }
}
