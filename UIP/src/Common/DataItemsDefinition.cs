/*
 * Declares serializable element definition types that add no members, so they differ only by type:
 * UpDownItemDefinition, and ItemValueDefinition with its subtype IndexItemDefintion and that
 * type's linear and matrix subtypes.
 */
using System;
using System.Xml.Serialization;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class UpDownItemDefinition : ElementDefinition
    {
    }
     
       /// <summary>
       /// ItemValue class with definitions
       /// </summary>
    [Serializable]
    public class ItemValueDefinition:ElementDefinition
    {
    }

    [Serializable]
    public class IndexItemDefintion : ItemValueDefinition
    {
    }

    [Serializable]
    public class LinearIndexItemDefintion : IndexItemDefintion
    {
    }

    [Serializable]
    public class MatrixIndexItemDefintion : IndexItemDefintion
    {
    }
}
