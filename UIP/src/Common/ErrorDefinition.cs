/*
 * Error entry with numeric Code and AppErrorCode and string Classification and MessageID, each
 * tagged with a configuration field name; ErrorCollection is a plain list of these entries.
 */
using System;
using System.Collections.Generic;
using UIP.Configuration;

namespace UIP.Common
{
    [Serializable]
    public class ErrorDefinition : ElementDefinition
    {
        [ConfigXMLField("code")]
        public int Code { get; set; }

        [ConfigXMLField("classification")]
        public String Classification { get; set; }

        [ConfigXMLField("appErrorCode")]
        public int AppErrorCode { get; set; }

        [ConfigXMLField("messageID")]
        public String MessageID { get; set; }

    }

    public class ErrorCollection : List<ErrorDefinition> { }
}
