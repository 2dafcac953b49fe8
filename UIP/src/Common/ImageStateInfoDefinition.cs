/*
 * Control settings with ImageSource, Description and an IsHyperlink flag stored as given; Margin
 * overrides the base property with a fallback, and dFontWeight, tagged fontWeight, starts as
 * "Bold".
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ImageStateInfoDefinition : ControlDefinition
    {
        private string _Margin = string.Empty;
        private string _FontWeight = "Bold";

        [ConfigXMLField("imageSource")]
        public string ImageSource { get; set; }

        [ConfigXMLField("description")]
        public string Description { get; set; }

        [ConfigXMLField("margin")]
        public override string Margin
        {
            get
            {
                // A null, empty or whitespace-only margin, including the initial empty string,
                // reads back as "5,0,3,0"; any other value is returned unchanged, so setting " "
                // still reads as the default.
                if (string.IsNullOrWhiteSpace(_Margin))
                {
                    return "5,0,3,0";
                }
                else
                    return _Margin;
            }
            set
            {
                _Margin = value;
            }
        }

        [ConfigXMLField("fontWeight")]
        public string dFontWeight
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

        private bool _IsHyperlink;
        [ConfigXMLField("isHyperlink")]
        public bool IsHyperlink
        {
            get
            {
                return _IsHyperlink;
            }
            set
            {
                _IsHyperlink = value;
            }
        }
    }
}
