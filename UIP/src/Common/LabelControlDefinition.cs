using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// LabelControl Control Widget Definition
    /// </summary>
    /// <remarks>
    /// <para>To customize <see cref="LabelControl"/> property.</para>
    /// </remarks>
    [Serializable]
    public class LabelControlDefinition : ControlDefinition
    {
    }
}
