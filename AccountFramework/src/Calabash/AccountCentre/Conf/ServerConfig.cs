/*
 * An IConfig type with no settings of its own.
 */
using CalabashTools;

namespace Calabash.AccountCentre.Conf
{
    class ServerConfig : IConfig
    {
    }
}
