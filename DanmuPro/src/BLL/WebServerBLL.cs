/*
 * Pushes the OBS show-list configuration to overlay clients as JSON through the FleckServer
 * WebSocket singleton, and checks for a newer app version. ResetOBSShowlist reads settings.ini,
 * sends one remove message per configured item, then one init message listing every item. Both
 * message kinds go through ObsBLL.ConvertToJson, and an empty result is never sent.
 * CheckVersionUpdate fills the VersionUpdateModel singleton from a reply made of fields separated
 * by "^".
 */
using Calabash.Net;
using CalabashTools;
using DanmuPro.Handler;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using System;
using System.Reflection;

namespace DanmuPro.BLL
{
    class WebServerBLL
    {


        /// <summary>
        /// The clear step runs before the init step, so each configured item is first removed by
        /// its Guid and then sent again in a single batch.
        /// </summary>
        internal static void ResetOBSShowlist()
        {
            Settings settings = Settings.Instance("settings.ini");
            if (settings.obsSetting == null || settings.obsSetting.obsListSetting == null)
            {
                return;
            }

            ClearOBSShowList(settings);

            InitDanmuShowList(settings);

        }
        private static void InitDanmuShowList(Settings settings)
        {
            ObsJsonModel model = new ObsJsonModel(ObsJsonModel.Type.init);

            // Each show item is converted separately into an entry of the init message.
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                ObsSettingModel.ItemObsListSetting.ShowItem showItem = settings.obsSetting.obsListSetting.list[i];

                new OBSDanmuShowModel(showItem);

                model.list.Add(ObsBLL.ConvertToObsJsonConfig(showItem));
            }
            // count mirrors the number of converted entries; for example, 3 show items give count
            // 3.
            model.count = model.list.Count;

            SendModelJson(model);
        }

        private static void ClearOBSShowList(Settings settings)
        {
            foreach (var item in settings.obsSetting.obsListSetting.list)
            {
                SendModelJson(new ObsJsonRemove(item.Guid));
            }
        }

        /// <summary>
        /// Returns true whenever a reply with at least six "^"-separated fields was parsed, whether
        /// or not an update exists. Returns false for a shorter reply or any exception, including a
        /// null reply failing at Split. The end log line is written only on the true path.
        /// </summary>
        internal static bool CheckVersionUpdate()
        {
            Log.Logger.Instance().LogSplashInfo(string.Format("[12] Starting {0}", MethodBase.GetCurrentMethod().Name), "WebServerBLL", MethodBase.GetCurrentMethod().Name);

            try
            {
                string msg = CalabashTools.Network.HttpGetConnectToServer(string.Format(CalabashTools.Encrypt.TEXT("{0}?code={1}"), "http://www.quavodex.com/app/check_update_danmupro.php", 1036), 5000);

                string[] temp = msg.Split('^');
                if (temp == null || temp.Length < 6)
                {
                    return false;
                }

                VersionUpdateModel verModel = VersionUpdateModel.Instance();

                int code = 0;
                // An unparsable first field leaves code at 0. Since 0 is not -1, this is treated
                // as an update with Code 0.
                int.TryParse(temp[0], out code);
                if (-1 == code)
                {
                    verModel.NeedUpdate = false;
                }
                else
                {
                    // The fields are, in order: code, name, url, content, md5 and a force flag
                    // that counts only as the exact text "true". For example, "-1^^^^^" means no
                    // update and leaves the other fields untouched.
                    verModel.NeedUpdate = true;
                    verModel.Code = code;
                    verModel.Name = temp[1];
                    verModel.URL = temp[2];
                    verModel.Content = temp[3];
                    verModel.MD5 = temp[4];
                    verModel.ForceUpdate = (temp[5] == "true");
                }
            }
            catch
            {
                return false;
            }

            Log.Logger.Instance().LogSplashInfo(string.Format("[12] {0} END.", MethodBase.GetCurrentMethod().Name), "WebServerBLL", MethodBase.GetCurrentMethod().Name);

            return true;
        }

        private static void SendModelJson(ObsJsonModel jsonModel)
        {
            string jsonStr = ObsBLL.ConvertToJson(jsonModel);

            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            SendWebSocket(jsonStr);
        }

        private static void SendModelJson(ObsJsonRemove model)
        {
            string jsonStr = ObsBLL.ConvertToJson(model);

            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// Empty text is dropped here as well, so nothing empty ever reaches the socket server.
        /// </summary>
        private static void SendWebSocket(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            FleckServer.Instance().SendWebSocket(jsonStr);
        }
    }
}
