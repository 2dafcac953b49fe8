using System;
using UIP.Configuration;
namespace UIP.Common
{
    /// <summary>
    /// ImageInfoDefinition Class.
    /// </summary>
    [Serializable]
    public class ImageInfosDefinition : ControlDefinition 
    {
    }
}
