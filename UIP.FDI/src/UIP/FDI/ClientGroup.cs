/*
 * Groups client-side items in a ClientGroup; ClientGroupCollection keys such groups by string.
 */
using System.Collections.Generic;

namespace UIP.FDI
{
    public class ClientGroup
    {

        public List<ClientSideItem> ItemCollection;
    }

    public class ClientGroupCollection : Dictionary<string, ClientGroup>
    {
    }
}
