/*
 * Reads typed values from an IniFile section and key, falling back to a default the caller
 * supplies. The integer, bool and double readers pass straight through to IniFile. The string
 * reader adds its own fallback rule on top.
 */
using CalabashIni;

namespace DanmuPro.BLL
{
    class SettingsBLL
    {
        internal static int ReadIntegerSettings(IniFile ini, string nodeLabel, string keyLabel, int defaultInt)
        {

            return ini.ReadInteger(nodeLabel, keyLabel, defaultInt);
        }

        internal static bool ReadBooleanSetting(IniFile ini, string nodeLabel, string keyLabel, bool defaultBool)
        {
            return ini.ReadBool(nodeLabel, keyLabel, defaultBool);
        }

        internal static double ReadDoubleSetting(IniFile ini, string nodeLabel, string keyLabel, double defaultDouble)
        {
            return ini.ReadDouble(nodeLabel, keyLabel, defaultDouble);
        }

        internal static string ReadStringSettings(IniFile ini, string nodeLabel, string KeyLabel, string defaultString)
        {
            string setting = "";

            string temp = ini.ReadString(nodeLabel, KeyLabel, defaultString);
            // An empty value or the literal text "null" is treated as missing. For example, a key
            // stored as null reads back as defaultString, not as the four-letter word.
            if (string.IsNullOrEmpty(temp) || temp.Equals("null"))
            {
                setting = defaultString;
            }
            else
            {
                setting = temp;
            }
            return setting;
        }
    }
}
