/*
 * Holds the command-line switch strings the program recognises.
 */
namespace Calabash.AccountCentre.Conf
{
    internal class CommandConfig : IConfig
    {
        internal const string HELP = "-help";
        internal const string VERSION = "-version";
    }
}
