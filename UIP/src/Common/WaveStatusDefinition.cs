/*
 * Extends the image-over-text definition with status info and an isLabel flag. Setting that flag
 * also records that it was configured.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class WaveStatusDefinition : WaveImageOverTextControlDefinition
    {
        string _statusInfo;
        bool _isLabel;

        [ConfigXMLField("statusInfo")]
        public string StatusInfo
        {

            get { return _statusInfo; }
            set { _statusInfo = value; }

        }


        [ConfigXMLField("isLabel")]
        public bool IsLabel
        {

            get { return _isLabel; }
            set
            {
                IsLabelMentioned = true;
                _isLabel = value;
            }

        }

        /// <summary>
        /// Stays false until IsLabel is assigned, so callers can tell an unset flag from an
        /// explicit false.
        /// </summary>
        public bool IsLabelMentioned { get; set; }

    }
}
