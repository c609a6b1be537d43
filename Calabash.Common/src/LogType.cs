/*
 * Six unsigned log type codes spaced 100 apart; because they are static readonly rather than
 * const, they cannot be switch case labels.
 */
namespace Calabash.Common
{
    internal static class LogType
    {
        internal static readonly uint Information = 100;

        internal static readonly uint Notice = 200;

        internal static readonly uint Warning = 300;

        internal static readonly uint Error = 400;

        internal static readonly uint Trace = 500;

        internal static readonly uint Debuge = 600;
    }
}
