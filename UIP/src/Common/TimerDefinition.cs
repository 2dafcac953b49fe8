/*
 * Static text subclass inheriting the "Normal" weight and "600" width fallback.
 */
using System;
namespace UIP.Common
{
    [Serializable]
    public class TimerDefinition : StaticTextBlockDefinition
    {
        public TimerDefinition()
        {
        }

    }
}
