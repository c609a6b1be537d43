/*
 * Fixed version number and name for this component.
 */
namespace Calabash.AccountCentre.Conf
{
    class VersionConfig : IConfig
    {
        internal const int VERSION_CODE = 13;
        internal const string VERSION_NAME = "1.1.3";
        internal const string UPDATE_DATE = "2019-03-29";
    }
}
