/*
 * Variable definition adding only an AccessType property backed by a private field; that property
 * carries no ConfigXMLField tag.
 */
using System;
using UIP.Configuration;
namespace UIP.Common
{
    [Serializable]
    public class FDADataItemDefinition : VariableDefinition
    {
        private AccessType accessType;
        public AccessType AccessType
        {
            get { return accessType; }
            set { accessType = value; }
        }

        public FDADataItemDefinition()
            : base()
        {
        }
    }
}
