/*
 * Wave control definition that keeps separate display values for the true state and the false
 * state. Each state has a main image, a prefix image, a suffix image and a label. Every property
 * passes straight through to its backing field. ConfigXMLField maps each property to a field named
 * onTrue or onFalse plus the part's name. WaveStatusDefinition extends this class with status
 * details.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// WaveImageOverTextControlDefinition
    /// </summary>
    /// <remarks>
    /// <para>A defination for WaveImageOverTextControl</para>
    /// </remarks>
    /// <seealso href="Fdi.Common/UIP.Configuration.ElementDefinition.html">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class WaveImageOverTextControlDefinition : WaveControlDefinition
    {
        /// <summary>
        /// None of the eight fields has an initializer, so any image or label the configuration
        /// omits reads as null.
        /// </summary>
        string _trueImage;
        string _truePrefixImage;
        string _trueSufixImage;
        string _falseImage;
        string _falsePrefixImage;
        string _falseSufixImage;
        string _falseLabel;
        string _trueLabel;
        [ConfigXMLField("onTrueImage")]
        public string TrueImage
        {
            get { return _trueImage; }
            set { _trueImage = value; }
        }

        [ConfigXMLField("onTruePrefixImage")]
        public string TruePrefixImage
        {
            get { return _truePrefixImage; }
            set { _truePrefixImage = value; }
        }

        /// <summary>
        /// Both suffix fields are spelled Sufix, in the configuration names as in the properties,
        /// so configuration entries must match that spelling exactly.
        /// </summary>
        [ConfigXMLField("onTrueSufixImage")]
        public string TrueSufixImage
        {
            get { return _trueSufixImage; }
            set { _trueSufixImage = value; }
        }

        [ConfigXMLField("onFalseImage")]
        public string FalseImage
        {
            get { return _falseImage; }
            set { _falseImage = value; }
        }

        [ConfigXMLField("onFalsePrefixImage")]
        public string FalsePrefixImage
        {
            get { return _falsePrefixImage; }
            set { _falsePrefixImage = value; }
        }

        [ConfigXMLField("onFalseSufixImage")]
        public string FalseSufixImage
        {
            get { return _falseSufixImage; }
            set { _falseSufixImage = value; }
        }

        /// <summary>
        /// The label pair follows the same true and false split as the images.
        /// </summary>
        [ConfigXMLField("onFalseLabel")]
        public string FalseLabel
        {
            get { return _falseLabel; }
            set { _falseLabel = value; }
        }

        [ConfigXMLField("onTrueLabel")]
        public string TrueLabel
        {
            get { return _trueLabel; }
            set { _trueLabel = value; }
        }

    }
}
