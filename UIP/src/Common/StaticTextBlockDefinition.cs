/*
 * Static text definition with font weight, font size, field width and wrapping. Weight starts as
 * "Normal", and a blank width reads as 600.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class StaticTextBlockDefinition : ControlDefinition
    {
        public StaticTextBlockDefinition()
        {
            // Set through the field, so FontWeight reads "Normal" until configured.
            _FontWeight = "Normal";
        }

        string _FontWeight;
        [ConfigXMLField("fontWeight")]
        public string FontWeight
        {
            get
            {
                return _FontWeight;
            }
            set
            {
                _FontWeight = value;
            }
        }

        /// <summary>
        /// Defaults to 0 because the constructor leaves it unset.
        /// </summary>
        int _FontSize;
        [ConfigXMLField("fontSize")]
        public int FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }

        string _FieldWidth;
        [ConfigXMLField("fieldWidth")]
        public string FieldWidth
        {
            get
            {
                // Null, empty and whitespace-only values all read as "600"; setting "  " returns
                // "600" while setting "300" returns "300", and the stored value itself is left
                // untouched.
                if (String.IsNullOrWhiteSpace(_FieldWidth))
                {
                    return "600";
                }
                return _FieldWidth;
            }
            set
            {
                _FieldWidth = value;
            }
        }

        [ConfigXMLField("textWrapping")]
        public string TextWrapping
        {
            get;
            set;
        }
    }
}
