/*
 * Holds the names of a shared map and an update event, plus buffer and URL length limits.
 */
using System;

namespace DanmuPro.Conf
{
    class CLRBrowserConfig
    {
        internal readonly static String MEM_MAP_READWRITE = CalabashTools.Encrypt.TEXT(@"ForObsBrowserPluginReadWrite");
        internal readonly static String OBS_BROWSER_PLUGIN_UPDATED_EVENT = CalabashTools.Encrypt.TEXT(@"ObsBrowserPluginUpdatedEvent");
        /// <summary>
        /// Evaluates to 40960.
        /// </summary>
        internal const int BUF_SIZE = 4096 * 10;

        internal const int URL_LENGTH = 128;
    }
}
