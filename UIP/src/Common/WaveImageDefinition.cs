/*
 * Wave image control definition with two image sources, one for the true state and one for the
 * false state. They are read from onTrueImage and onFalseImage.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// WaveImageDefinition
    /// </summary>
    /// <remarks>
    /// <para>A definition for a wave image control.</para>
    /// </remarks>
    [Serializable]
    public class WaveImageDefinition : WaveControlDefinition
    {
        /// <summary>
        /// Neither field has an initializer, so an image the configuration omits stays null.
        /// </summary>
        string _trueImage;
        string _falseImage;

        [ConfigXMLField("onTrueImage")]
        public string TrueImage
        {
            get { return _trueImage; }
            set { _trueImage = value; }
        }

        [ConfigXMLField("onFalseImage")]
        public string FalseImage
        {
            get { return _falseImage; }
            set { _falseImage = value; }
        }
    }
}
