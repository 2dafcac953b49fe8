/*
 * Expression element types: ExpressionDefinition is the base, ComparisonExpressionDefinition adds
 * a VarName and an untyped PreCondition, and EnumEqualExprDefinition and OrExprDefinition
 * specialize the comparison and the base without adding members.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ExpressionDefinition : ElementDefinition
    {
        public ExpressionDefinition()
            : base()
        { 
        
        }
    }

    [Serializable]
    public class ComparisonExpressionDefinition : ExpressionDefinition
    {
        /// <summary>
        /// Typed as object, so any value can be stored here and a reader must cast it.
        /// </summary>
        [ConfigXMLField("preCondition")]
        public object PreCondition { get; set; }

        [ConfigXMLField("varName")]
        public string VarName { get; set; }

        public ComparisonExpressionDefinition()
            : base()
        { 

        }
    }

    [Serializable]
    public class EnumEqualExprDefinition : ComparisonExpressionDefinition
    {
        public EnumEqualExprDefinition()
            : base()
        {

        }
    }

    [Serializable]
    public class OrExprDefinition : ExpressionDefinition
    {
        public OrExprDefinition()
            : base()
        {

        }
    }

}
