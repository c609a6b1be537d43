/*
 * Holds process-wide static settings: buffer sizes, shared-memory names and sizes, and a header
 * flag. It also holds the dynamic file provider, which the static constructor creates over the
 * application base directory, and a random free-port picker whose result is stored in CurrentPort.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using ViewMiddleware.ShareMemory;

namespace ViewMiddleware
{
    public class Config
    {
        /// <summary>
        /// 动态文件  
        /// </summary>
        public static DynamicPhysicalFileProvider DynamicPhysicalFileProvider;

        private static Random rd = new Random();

        /// <summary>
        /// websocket/file 读取缓存区
        /// 40k
        /// </summary>
        public static int WEBSOCKET_BUFFER_SIZE = 1024 * 40;

        /// <summary>
        /// 浏览器主信息内存
        /// </summary>
        public static string BROSWER_SHAREMEMORY_NAME = "Calabash.Business.Browser.Web";

        /// <summary>
        /// 浏览器主信息内存大小
        /// </summary>
        public static int BROSWER_SHAREMEMORY_SIZE = 1024 * 40;

        /// <summary>
        /// 浏览器web端口
        /// </summary>
        public static string BROSWER_SHAREMEMORY_NAME_PORT = "Calabash.Business.Browser.Web.Port";

        /// <summary>
        /// 浏览器web 端口  内存大小
        /// </summary>
        public static int BROSWER_SHAREMEMORY_PORT_SIZE = 4;

        /// <summary>
        /// 浏览器刷新updateevent 名字
        /// </summary>
        public static string BROSWER_UPDATE_EVENT_NAME = "Calabash.Business.Browser.Event.Update";

        public static UInt32 HEAD_FLAG = 0x78563412;
        /// <summary>
        /// 当前开放的端口
        /// </summary>
        public static int CurrentPort;

        public static BroswerSetting CurrentSetting;

        static Config()
        {
            DynamicPhysicalFileProvider = new DynamicPhysicalFileProvider(AppDomain.CurrentDomain.BaseDirectory);
        }


        public static int CreatePort()
        {
            // Random.Next excludes its upper bound, so candidate ports fall in 10000–29999.
            var port = rd.Next(10000, 30000);
            // The listener list is fetched once, and each retry is checked against that snapshot.
            // A port that gets taken after this call is not detected.
            var portUseArrary = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port);
            while (portUseArrary.Contains(port))
            {
                port = rd.Next(10000, 30000);
            }
            // The chosen port is recorded here as a side effect as well as returned, so
            // Config.CurrentPort reflects the last call.
            CurrentPort = port;
            return port;

        }
    }
}
