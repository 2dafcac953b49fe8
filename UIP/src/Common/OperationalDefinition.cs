/*
 * Serializable operation definitions made of an empty base and two subclasses, for executing an
 * operation and publishing state, that add nothing to it. A separate operation item carries
 * writeLast and isReadOnly flags.
 */
using System;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class OperationalDefinition : ElementDefinition
    {
        public OperationalDefinition()
        {
        }
    }

    [Serializable]
    public class OperationItemDefinition : ElementDefinition
    {
        /// <summary>
        /// Both flags default to false because no constructor sets them.
        /// </summary>
        [ConfigXMLField("writeLast")]
        public bool WriteLast
        {
            get;
            set;
        }

        [ConfigXMLField("isReadOnly")]
        public bool IsReadOnly
        {
            get;
            set;
        }
    }

    [Serializable]
    public class ExecuteOperationDefinition : OperationalDefinition
    {
        public ExecuteOperationDefinition()
        {
        }
    }

    [Serializable]
    public class PublishStateDefinition : OperationalDefinition
    {
        public PublishStateDefinition()
        {
        }
    }
}
