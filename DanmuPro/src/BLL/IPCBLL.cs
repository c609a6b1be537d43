/*
 * Connects to the account host over IPC when its process is running, then registers this plugin's
 * id. The client is started, the response handler attached and only then the id sent, so the reply
 * to the first send reaches the handler. A reply flagged as a repeat makes the handler pick a new
 * id and send again, looping until an id is accepted.
 */
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.IPC;
using DanmuPro.Log;
using System.Reflection;

namespace DanmuPro.BLL
{
    class IPCBLL
    {
        /// <summary>
        /// Returns false only when an exception is thrown. If neither process is running, nothing
        /// starts and it still returns true.
        /// </summary>
        internal static bool StartupIPCClientCore()
        {
            Logger.Instance().LogSplashInfo(string.Format(@"[14] Starting {0}", MethodBase.GetCurrentMethod().Name),
                                                                      @"IPCBLL",
                                                                      MethodBase.GetCurrentMethod().Name);
            try
            {
                if (SysCtrl.IsProcessRunning(@"AccountFramework")
                    || SysCtrl.IsProcessRunning(@"AccountFramework.vshost"))
                {
                    IPCClientCore.Instance().Start();//启动通讯
                    HandleResponse();
                    SignInIpcBLL.SendPluginId();
                }
            }
            catch
            {
                return false;
            }
            Logger.Instance().LogSplashInfo(string.Format(@"[14] {0} END.", MethodBase.GetCurrentMethod().Name),
                                                                      @"IPCBLL",
                                                                      MethodBase.GetCurrentMethod().Name);
            return true;
        }
        static void HandleResponse()
        {
            // Each call adds another subscription, so calling StartupIPCClientCore twice makes
            // every reply handled twice.
            IPCClientCore.Instance().OnReceivePluginId += resp =>
            {
                if (resp == null)
                {
                    return;
                }
                // A new prefix is stored in DanmuConfig.ID before resending, so the next request
                // carries the new id.
                if (resp.IsRepeat)
                {
                    DanmuConfig.ID = GuidBLL.GetGuidPrefix();
                    SignInIpcBLL.SendPluginId();
                }
            };
        }
    }
}
