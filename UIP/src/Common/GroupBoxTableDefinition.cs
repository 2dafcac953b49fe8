#region Using Directives

using System;
using UIP.Configuration;

#endregion

namespace UIP.Common
{
    /// <summary>
    /// GroupBoxTableDefinition
    /// </summary>
    /// <remarks>
    /// <para>A defination for GroupBoxTableControl</para>
    /// </remarks>
    /// <seealso href="Fdi.Common/UIP.Configuration.ElementDefinition.html">UIP.Configuration.ElementDefinition</seealso>
    [Serializable]
    public class GroupBoxTableDefinition : TableDefinition
    {
    }
}
