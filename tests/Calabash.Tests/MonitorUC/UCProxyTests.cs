using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Calabash.Configture.Common;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using Lanlerix.Monitor.UC;
using Microsoft.CSharp;
using Xunit;

namespace Calabash.Tests.MonitorUC
{
    public class UCProxyTests
    {
        [Fact]
        public void Start_WithoutWatchService_DownloadsUnpacksAndStartsIt()
        {
            // The update server is a host: a listener serves the install query and a zip holding a
            // stand-in watch service that writes its arguments next to itself.
            string pack = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(pack, "Watch"));
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(pack, "Watch", "CalabashWatchService.exe") },
                "class W { static void Main(string[] a) { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started\", string.Join(\" \", a)); } }");
            Assert.False(built.Errors.HasErrors);
            File.WriteAllText(Path.Combine(pack, "CalabashServiceUpdate.exe"), "");
            string zip = pack + ".zip";
            Assert.True(FileIO.Zip(pack, zip));

            string bin = DirectoryBLL.GetServicePath();
            string started = Path.Combine(bin, "Watch", "started");
            LocalHttpServer server = null;
            server = new LocalHttpServer((path, body) => path == "/uc_install.php"
                ? Encoding.UTF8.GetBytes("{\"Code\":0,\"Content\":{\"List\":[{\"URL\":\"" + server.Url + "/watch.zip\"}]}}")
                : File.ReadAllBytes(zip));
            try
            {
                Domain.UC_SERVER_DOMAIN = server.Url;
                new UCProxy().Start();

                for (int i = 0; i < 100 && !File.Exists(started); i++) Thread.Sleep(100);
                Assert.Equal("{9344FF72-65BA-07B7-E516-A784940052A3}", File.ReadAllText(started));
                Assert.Equal("/uc_install.php", server.Next(0).Item1);
            }
            finally
            {
                server.Dispose();
                Directory.Delete(pack, true);
                File.Delete(zip);
                Directory.Delete(Path.Combine(bin, "Watch"), true);
                File.Delete(Path.Combine(bin, "CalabashServiceUpdate.exe"));
            }
        }

        [Fact]
        public void ModuleCheck_GivesUpOnAConfigNeverWritten()
        {
            // modules.json lists a needed module whose config.json never appears.
            string modules = Path.Combine(DirectoryBLL.GetServicePath(), "modules.json");
            Assert.False(File.Exists(modules));
            Directory.CreateDirectory(DirectoryBLL.GetServicePath());
            File.WriteAllText(modules, "{\"ModuleList\":[{\"Name\":\"Never\",\"Directory\":\"" + Guid.NewGuid().ToString("N") + "\"}]}");
            UCProxy proxy = new UCProxy();
            proxy.AddNeedModule(new ModuleBlock { Name = "Never" });
            MethodInfo check = typeof(UCProxy).GetMethod("CheckModulesExist", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                Assert.True(Task.Run(() => check.Invoke(proxy, new object[] { 1 })).Wait(10000));
            }
            finally
            {
                File.Delete(modules);
            }
        }
    }
}
