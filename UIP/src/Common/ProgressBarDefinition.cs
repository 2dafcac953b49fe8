/*
 * Progress bar definition with integer bounds and a foreground string.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ProgressBarDefinition : ControlDefinition
    {
        /// <summary>
        /// Both bounds default to 0, and nothing checks that Minimum is at most Maximum.
        /// </summary>
        [ConfigXMLField("minimum")]
        public int Minimum
        {
            get;
            set;
        }

        [ConfigXMLField("maximum")]
        public int Maximum
        {
            get;
            set;
        }

        [ConfigXMLField("foreground")]
        public string Foreground
        {
            get;
            set;
        }
    }
}
