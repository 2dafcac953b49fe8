/*
 * Serializable element definition adding no members to ElementDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class VersionDefinition : ElementDefinition
    {
        public VersionDefinition()
        {
        }
    }
}
