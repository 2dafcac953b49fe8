/*
 * A wave combo box definition that adds nothing to WaveControlDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class WaveComboBoxDefinition : WaveControlDefinition
    {

    }
}
