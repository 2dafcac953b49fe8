/*
 * A variable that first runs the base initialization to load its definition. It then looks up the
 * named enumeration on the device when the definition names one.
 */
using System;
using UIP.Network;
using UIP.Localization;
using UIP.Common;

namespace UIP.Data
{
    public class EnumVariable : Variable
    {
        public EnumVariable(String name,IDevice device) : base(name,device)
        {
        }

        public override void  Initialize()
        {
            base.Initialize();
            if(!string.IsNullOrEmpty(Definition.Enum))
            {
                Enumeration = Device.GetEnumeration(Definition.Enum);
            }
        }
    }
}
