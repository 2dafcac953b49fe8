/*
 * Validator element types built on ValidatorDefinition, which adds nothing:
 * RangeValidatorDefinition carries minValue and maxValue, DynamicRangeValidatorDefinition a
 * dependsOn name, LengthValidatorDefinition minLength and maxLength, and FormatValidatorDefinition
 * a format. Every bound is a string, so none is parsed or checked here.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ValidatorDefinition : ElementDefinition
    {
        public ValidatorDefinition()
            : base()
        {
 
        }
    }

    [Serializable]
    public class RangeValidatorDefinition : ValidatorDefinition
    {
        /// <summary>
        /// Held as text; nothing here checks that minValue is numeric or not above maxValue.
        /// </summary>
        [ConfigXMLField("minValue")]
        public string minValue { get; set; }

        [ConfigXMLField("maxValue")]
        public string maxValue { get; set; }

        public RangeValidatorDefinition()
            : base()
        { 
        
        }
    }

    [Serializable]
    public class DynamicRangeValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("dependsOn")]
        public string dependsOn { get; set; }

        public DynamicRangeValidatorDefinition()
            : base()
        { 
        }
    }

    [Serializable]
    public class LengthValidatorDefinition : ValidatorDefinition
    {
        /// <summary>
        /// Lengths are strings too, so a value like "abc" is accepted as is.
        /// </summary>
        [ConfigXMLField("minLength")]
        public string minLength { get; set; }

        [ConfigXMLField("maxLength")]
        public string maxLength { get; set; }

        public LengthValidatorDefinition()
            : base()
        {
        
        }
    }

    [Serializable]
    public class FormatValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("format")]
        public string format { get; set; }

        public FormatValidatorDefinition()
            : base()
        { 
        
        }
    }

}
