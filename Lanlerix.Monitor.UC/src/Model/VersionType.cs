/*
 * Two version kinds with explicit values; AppConfig fixes VERSIONTYPE to New.
 */
namespace Lanlerix.Monitor.UC.Model
{
    enum VersionType
    {
        Old = 1,
        New = 2
    }
}
