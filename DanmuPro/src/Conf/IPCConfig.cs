/*
 * Holds one name string, produced by Encrypt.TEXT when the class is first used.
 */
using System;

namespace DanmuPro.Conf
{
    class IPCConfig
    {
        internal readonly static String PORT_MEMORY_NAME = CalabashTools.Encrypt.TEXT(@"AccountIPCScoketPort");
    }
}
