/*
 * Formats a date-typed data item for display. A Value that is already a DateTime is shown as its
 * date part. Any other Value is read as a count of seconds, added to a fixed base date and passed
 * through the definition's format string. A separate currentDate field is kept, which SetUserValue
 * and SetCurrentDataItem update.
 */
using System;
using UIP.Common;
using UIP.Network;
using UIP.Localization;

namespace UIP.Data
{
    public class DateDataItem : DataItem
    {
        /// <summary>
        /// Updated by SetCurrentDataItem and SetUserValue but not read by GetFormatedText, which
        /// works from Value alone.
        /// </summary>
        private DateTime currentDate;
        public DateDataItem(VariableDefinition dataItemDefinition, IDevice device, IResourceProvider stringProvider)
            : base(dataItemDefinition, device, stringProvider)
        {
            _Format = dataItemDefinition.FormatString;
        }

        public void SetCurrentDataItem(DateTime date)
        {
            currentDate = date;
        }

        private string _Format = string.Empty;
        public override string GetFormatedText()
        {
            try
            {
                // A DateTime value is shown as its date only, with default ToString formatting, so
                // _Format is ignored on this path.
                if (Value is DateTime)
                {
                    var tempDate = Convert.ToDateTime(Value);

                    var datePart = tempDate.Date;
                    return datePart.ToString();
                }

                // Non-date values are seconds, and a value of 0 prints "None". Convert.ToInt32
                // rounds, so 0.4 also counts as zero.
                var span = TimeSpan.FromSeconds(Convert.ToDouble(Value));
                if (Convert.ToInt32(Value) == 0) return "None";

                DateTime someDateTime;
                var mindate = new DateTime(1996, 1, 1);
                someDateTime = new DateTime(span.Ticks);
                // Offsets the fixed base date. For example, 3600 gives the base date plus one
                // hour.
                someDateTime = mindate + span;


                if (string.IsNullOrEmpty(_Format))
                {
                    return string.Empty;
                }

                return string.Format(_Format, someDateTime);
            }
            catch (Exception ex)
            {
                // Failed conversions, such as non-numeric text, are logged and fall through to an
                // empty string.
                Log.Error(@"Unable to Set Formatted Date Time", ex);

            }

            return string.Empty;
        }

        public DateTime GetCurrentDataItem()
        {
            return currentDate;
        }

        public override void SetUserValue(object value)
        {
            // Conversion failures here are not caught. The converted DateTime, not the raw
            // argument, is passed on to the base class.
            currentDate = Convert.ToDateTime(value);
            base.SetUserValue(currentDate);
            OnPropertyChanged(@"Value");
        }
                          
    } //public class DateDataItem : DataItem
} //namespace UIP.Data
