/*
 * Process entry point. It exits at once if another process already owns the same named mutex. It
 * then registers code-page encodings, ensures a Plugin folder exists under the base directory, and
 * builds the web host on a random localhost port. Next it sets the transport's shared-memory key,
 * starts the transport, and launches plugin script setup in the background before blocking in
 * host.Run. The plugin folder is created before the host is built because Startup maps it as a
 * file provider.
 */
using System;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.FileProviders;
using ViewMiddleware;
using ViewMiddleware.WebSocketHandler;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Calabash.Transport.Interface;
using System.Text;
using System.Threading;
using ViewMiddleware.ShareMemory;
using System.IO;
using ViewMiddleware.PluginManager;
using System.Threading.Tasks;

namespace ViewMiddleware
{
    public class Program
    {
        private static Mutex mutex;

        [DllImport("user32.dll", EntryPoint = "ShowWindow", SetLastError = true)]
        private static extern bool ShowWindow(IntPtr hWnd, uint nCmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        public static void Main(string[] args)
        {
            bool createdNew;
            // The mutex is named after the application domain's friendly name and kept in a static
            // field, so it stays referenced for the whole process. createdNew is false when
            // another process already holds that name.
            mutex = new Mutex(initiallyOwned: true, name: AppDomain.CurrentDomain.FriendlyName, createdNew: out createdNew);
            if (!createdNew)
            {
                return;
            }
          
            #region 文件默认编码GB2312
            // Registering CodePagesEncodingProvider makes code-page encodings such as GB2312
            // available through Encoding.GetEncoding on .NET Core.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            #endregion

            #region 如果不存在插件目录则创建
            var pluginFileDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin");
            if (!Directory.Exists(pluginFileDir))
            {
                Directory.CreateDirectory(pluginFileDir);
            }
            #endregion

            #region web启动配置
            var host = WebHost.CreateDefaultBuilder(args)
                .CaptureStartupErrors(true)
                .UseStartup<Startup>()
                .UseUrls($"http://localhost:{Config.CreatePort()}")
                .Build();
            #endregion
            
            Calabash.Transport.Interface.IEndPointProvider endPointProvider = host.Services.GetService(typeof(Calabash.Transport.Interface.IEndPointProvider)) as Calabash.Transport.Interface.IEndPointProvider;
            Calabash.Transport.Interface.ITransportService transportService = host.Services.GetService(typeof(Calabash.Transport.Interface.ITransportService)) as Calabash.Transport.Interface.ITransportService;
            // The key is assigned before transportService.Start is called.
            endPointProvider.ShareMemoryKey = "Calabash.Business.ViewMiddleware";
            transportService.Start();
            InitPluginResource(host);
            host.Run();

        }

        /// <summary>
        /// 创建插件资源
        /// </summary>
        public static void InitPluginResource(IWebHost host)
        {
            #region 创建JS基础包
            // The task runs on the thread pool and is not awaited, so host.Run starts without
            // waiting, and an exception from SetUpJS is not observed here.
            Task.Factory.StartNew(() =>
            {
                var pluginResourceManager = host.Services.GetService(typeof(IPluginResourceManager)) as IPluginResourceManager;
                pluginResourceManager.SetUpJS();
            });
            #endregion
        }
    }
}
