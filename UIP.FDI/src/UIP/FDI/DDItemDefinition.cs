/*
 * Configuration definitions for DD items, filled from XML through ConfigXMLField attributes.
 * VarName is the device-side name that DDCommand copies into each ClientSideItem. The indexed
 * variant adds IndexName and group fields, and both collections are plain lists of these
 * definitions.
 */
using System;
using System.Collections.Generic;
using UIP.Configuration;

namespace UIP.FDI
{
    [Serializable]
    public class DDItemDefinition : ElementDefinition
    {
        /// <summary>
        /// Backing field bound to the "VarName" XML field through the property below.
        /// </summary>
        private string _VarName;

        #region Properties
        [ConfigXMLField("VarName")]
        public string VarName
        {
            get { return _VarName; }
            set { _VarName = value; }
        }
        #endregion Properties

    }
    #region indexitem
    [Serializable]
    public class DDIndexItemDefinition : DDItemDefinition
    {
        /// <summary>
        /// IndexName and group are bound to XML fields of the same names; nothing shown reads them.
        /// </summary>
        private string _IndexName;
        private string _group;
        #region Fields
        [ConfigXMLField("IndexName")]
        public string IndexName
        {
            get { return _IndexName; }
            set { _IndexName = value; }
        }
        [ConfigXMLField("group")]
        public string group
        {
            get { return _group; }
            set { _group = value; }
        }
        #endregion Fields
    }
    #endregion indexitem
    public class DDItemCollection : List<DDItemDefinition>
    {
        #region const
        public DDItemCollection()
        {
        }
        #endregion const
       
    }
    #region indexitem
    public class DDIndexItemCollection : List<DDIndexItemDefinition>
    {
        #region const
        public DDIndexItemCollection()
        {
        }
        #endregion const

    }
    #endregion indexitem
}
