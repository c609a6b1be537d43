/*
 * Holds the shared-memory name and sizes used to pass the IPC socket port.
 */
using CalabashTools;

namespace Calabash.AccountCentre.Conf
{
    internal class FrameworkConfig : IConfig
    {
        internal static readonly string PORT_MEMORY_NAME = Encrypt.TEXT("AccountIPCScoketPort");

        /// <summary>
        /// Size in bytes reserved for that shared-memory block.
        /// </summary>
        internal const int MEMORY_SIZE = 128;
        internal const int BUFFER_SIZE = 1024;
    }
}
