using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// GaugeControlDefinition
    /// </summary>
    /// <remarks>
    /// <para>Defines a GaugeControlDefinition that defines a Gauage control</para>
    /// </remarks>
    /// <seealso href="UIP.Configuration.ElementDefinition">UIP.Configuration.ElementDefinition</seealso>
    [System.Serializable]
    public class GaugeControlDefinition : ControlDefinition
    {
        /// <summary>
        /// GuageType
        /// </summary>
        /// <value type="string">
        /// <para>A string value specifying the type of the gauge.</para>
        /// </value>
        [ConfigXMLField("guageType")]
        public string GuageType { get; set; }

        /// <summary>
        /// LowerLimit
        /// </summary>
        /// <value type="string">
        /// <para>Denotes the lower limit of the gauge.</para>
        /// </value>
        [ConfigXMLField("lowerLimit")]
        public string LowerLimit { get; set; }

        /// <summary>
        /// UpperLimit
        /// </summary>
        /// <value type="string">
        /// <para>Denotes the upper limit of the gauge.</para>
        /// </value>
        [ConfigXMLField("upperLimit")]
        public string UpperLimit { get; set; }

        /// <summary>
        /// OptimalRangeLow
        /// </summary>
        /// <value type="string">
        /// <para>Represent the lower of the optimal range with respect to which the data value is to be represented by the gauage.</para>
        /// </value>
        [ConfigXMLField("optimalLow")]
        public string OptimalRangeLow { get; set; }

        /// <summary>
        /// OptimalRangeHigh
        /// </summary>
        /// <value type="string">
        /// <para>Represent the upper of the optimal range with respect to which the data value is to be represented by the gauage.</para>
        /// </value>
        [ConfigXMLField("optimalHigh")]
        public string OptimalRangeHigh { get; set; }

        /// <summary>
        /// Radius
        /// </summary>
        /// <value type="int">
        /// <para>Represent the radius of the gauage.</para>
        /// </value>
        [ConfigXMLField("radius")]
        public int Radius { get; set; }

        /// <summary>
        /// ScaleRadius
        /// </summary>
        /// <value type="int">
        /// <para>Represent the scale radius of the gauage.</para>
        /// </value>
        [ConfigXMLField("scaleRadius")]
        public int ScaleRadius { get; set; }

        /// <summary>
        /// ScaleLabelRadius
        /// </summary>
        /// <value type="int">
        /// <para>Represent the scale label radius of the gauage.</para>
        /// </value>
        [ConfigXMLField("scaleLabelRadius")]
        public int ScaleLabelRadius { get; set; }

        /// <summary>
        /// RangeIndicatorRadius
        /// </summary>
        /// <value type="int">
        /// <para>Represent the range indicator radius of the gauage.</para>
        /// </value>
        [ConfigXMLField("rangeIndicatorRadius")]
        public int RangeIndicatorRadius { get; set; }
    }
}
