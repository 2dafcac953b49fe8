/*
 * Task element adding an integer Priority tagged with the priority field; it defaults to 0.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class TaskDefinition : ElementDefinition
    {
        public TaskDefinition()
            : base()
        {
        }

        [ConfigXMLField("priority")]
        public int Priority { get; set; }
    }
}
