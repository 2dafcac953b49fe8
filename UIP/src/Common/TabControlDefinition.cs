/*
 * A tab control definition that adds nothing to ControlDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TabControlDefinition : ControlDefinition
    {
    }
}
