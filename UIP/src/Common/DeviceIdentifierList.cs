/*
 * Holds DeviceIdentity entries in an ordered list and adds nothing to List<T>.
 */
using System.Collections.Generic;
using UIP.Util;
namespace UIP.Common
{
    public class DeviceIdentifierList : List<DeviceIdentity>
    {
        public DeviceIdentifierList()
            : base()
        {
        }
    }
}
