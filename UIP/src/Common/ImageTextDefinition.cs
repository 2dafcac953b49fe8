/*
 * An image-and-text control definition that adds nothing to ControlDefinition.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [System.Serializable]
    public class ImageTextDefinition : ControlDefinition
    {
    }
}
