using Calabash.Log;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace DanmuPro {
    class TestConfigOperate {

        private static string PreFixConfig = "DanmuPro_Pro_";

        public static String getConfig(string confKey) {
            return confKey;
        }

        public static void setConfig(string key, string value) {
            if (checkConfKey(key)) {
                // The stored key is the encoded form of prefix plus key, so anything reading it
                // back must apply the same prefix and encoding.
                string decrpedKey = EncodeConfigKey(PreFixConfig + key);
                IDataConfigWriteService pIDataConfigWriteService = SmartIocContainer.Resolve<IDataConfigWriteService>();
                pIDataConfigWriteService.SetConfigValue(decrpedKey, value);
            }

        }

        private static bool checkConfKey(string confKey) {
            if (confKey.Equals(ConfKDefinition.CONFIG_KEY_WIDGET_KEYWORDSFILTER_ENABLE) ||
                confKey.Equals(ConfKDefinition.CONFIG_KEY_WIDGET_GIFTTRIGGER_ENABLE) ||
                confKey.Equals(ConfKDefinition.CONFIG_KEY_WIDGET_WORDSFORBASR_ENABLE) ||
                confKey.Equals(ConfKDefinition.CONFIG_KEY_WIDGET_WORDFORGRAPHQUEUE_ENABLE)) {
                return true;
            } else {
                return false;
            }
        }

        private static string EncodeConfigKey(string confKey) {
            try {
                byte[] bytes = Encoding.UTF8.GetBytes(confKey);
                string str = Calabash.Protocol.ProtocolHelper.ConvertToBase64(bytes);
                if (!string.IsNullOrEmpty(str)) {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (int i = 0; i < str.Length; i++) {
                        char c = str[i];
                        // Each character of the ConvertToBase64 result is raised by 127, e.g. 'A'
                        // (65) becomes char 192.
                        stringBuilder.Append((char)(c + '\u007f'));
                    }
                    confKey = stringBuilder.ToString();
                }
                confKey = confKey.Replace("/", Convert.ToString('|'));
            } catch (Exception) {

            }
            return confKey;
        }
    }
}
