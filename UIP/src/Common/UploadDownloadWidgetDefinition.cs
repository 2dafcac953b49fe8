/*
 * Serializable widget definition adding no members to WidgetDefinition.
 */
using System;

namespace UIP.Common
{
    [Serializable]
    public class UploadDownloadWidgetDefinition : WidgetDefinition
    {
        public UploadDownloadWidgetDefinition()
        {
        }
    }
}
