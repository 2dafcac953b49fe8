/*
 * Chart control settings: ChartLimit, LowerLimit and UpperLimit are kept as raw strings,
 * MinutesToShow starts at 10, and the constructor replaces the inherited BackColor with its own
 * default string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ChartControlDefinition : ControlDefinition
    {
        /// <summary>
        /// Stays 10 unless the minutesToShow field sets it; the setter does no range check.
        /// </summary>
        private int _MinutesToShow = 10;

        public ChartControlDefinition()
        {
            this.BackColor = "#FF0000FF";
        }

        [ConfigXMLField("chartLimit")]
        public string ChartLimit { get; set; }

        [ConfigXMLField("minutesToShow")]
        public int MinutesToShow
        {
            get
            {
                return _MinutesToShow;
            }

            set
            {
                _MinutesToShow = value;
            }
        }
        [ConfigXMLField("lowerLimit")]
        public string LowerLimit { get; set; }

        [ConfigXMLField("upperLimit")]
        public string UpperLimit { get; set; }
    }
}
