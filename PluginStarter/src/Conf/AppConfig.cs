using System;

namespace PluginStarter.Conf
{
    public class AppConfig
    {
        #region Const\Static

        public readonly static string MUTEX_NAME = CalabashTools.Encrypt.TEXT("PLUGIN_STARTER");
        public readonly static string REGIST_LOCATION = CalabashTools.Encrypt.TEXT("HKEY_CURRENT_USER\\Software\\Calabash\\Common");

        #endregion

        #region Enum

        /// <summary>
        /// Values match the first command-line argument: OBS_x86 is 1 through Expand_x64 at 6, and
        /// anything else counts as unknown.
        /// </summary>
        public enum OBSType
        {
            Unknown = 0,
            OBS_x86,
            OBS_x64,
            OBSS_x86,
            OBSS_x64,
            Expand_x86,
            Expand_x64
        }
        #endregion
    }
}
