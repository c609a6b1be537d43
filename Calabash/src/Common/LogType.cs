/*
 * Six log levels as unsigned numbers from 100 to 600 in steps of 100, in the order declared.
 */
namespace Calabash.Common
{
    internal static class LogType
    {
        // Log等级
        internal static readonly uint Information = 100;

        internal static readonly uint Notice = 200;

        internal static readonly uint Warning = 300;

        internal static readonly uint Error = 400;

        internal static readonly uint Trace = 500;

        internal static readonly uint Debuge = 600;
    }
}
