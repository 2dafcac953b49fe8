using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// StatusDeviceMode Control Definition
    /// </summary>
    /// <remarks>
    /// <para>To customize <see cref="StatusDeviceModeControl"/> appearance.</para>
    /// </remarks>
    [Serializable]
    public class StatusDeviceModeDefinition : ControlDefinition
    {
    }
}
