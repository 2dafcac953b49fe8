/*
 * Button subclass inheriting ButtonDefinition's "Event" action type and "Stretch" alignment
 * defaults.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class FileOpenControlDefinition : ButtonDefinition
    {
        public FileOpenControlDefinition()
        {
        }
    }
}
