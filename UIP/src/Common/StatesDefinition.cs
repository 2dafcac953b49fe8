/*
 * Declares a serializable ElementDefinition subtype that adds no members.
 */
using System;

using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class StatesDefinition : ElementDefinition
    {
    }
}
