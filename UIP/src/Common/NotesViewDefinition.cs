using System;
using UIP.Configuration;

namespace UIP.Common
{
    /// <summary>
    /// NotesView Control Definition
    /// </summary>
    /// <remarks>
    /// <para>To customize <see cref="NotesViewControl"/>.</para>
    /// </remarks>
    [Serializable]
    public class NotesViewDefinition : ControlDefinition
    {
    }
}
