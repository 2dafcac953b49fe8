/*
 * Select definition adding label margin, font weight, an editable flag and a SetDefaultValue flag.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class LineSelectDefinition : SelectDefinition
    {
        public LineSelectDefinition()
        {
        }

        [ConfigXMLField("labelMargin")]
        public string LabelMargin { get; set; }

        [ConfigXMLField("fontWeight")]
        public string FontWeight { get; set; }

        /// <summary>
        /// Defaults to false because no constructor sets it.
        /// </summary>
        [ConfigXMLField("isEditable")]
        public bool IsEditable { get; set; }

        /// <summary>
        /// Same false default and plain backing field as in LabelDefinition; nothing else here
        /// reads it.
        /// </summary>
        bool _SetDefaultValue = false;
        [ConfigXMLField("setDefaultValue")]
        public bool SetDefaultValue
        {
            get
            {
                return _SetDefaultValue;
            }
            set
            {
                _SetDefaultValue = value;
            }
        }
    }
}
