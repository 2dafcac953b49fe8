/*
 * ObjectType calls TypeLoader.LoadType on every get, passing the inherited Type value.
 */
using System;
using System.Xml.Serialization;
using UIP.Util;

namespace UIP.Configuration
{
    [Serializable]
    public class TypeDefinition : ElementDefinition
    {
        public Type ObjectType
        {
            get { return TypeLoader.LoadType(this.Type); }
        }
    }
}
