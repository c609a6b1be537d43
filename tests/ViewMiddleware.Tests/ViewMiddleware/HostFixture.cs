using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ViewMiddleware.Tests
{
    /// <summary>
    /// Starts ViewMiddleware as the README says (dotnet ViewMiddleware.dll from its bin folder) and
    /// finds its ports where its clients do: the browser setting and the transport port it
    /// publishes in shared memory (files under the temp folder off Windows).
    /// </summary>
    public sealed class HostFixture : IDisposable
    {
        public static readonly string SettingFile = Path.Combine(Path.GetTempPath(), "Calabash.Business.Browser.Web");
        static readonly string portFile = Path.Combine(Path.GetTempPath(), "Calabash.Business.ViewMiddleware");

        readonly Process process;
        readonly Process updateHost;
        public string BinDir { get; }
        public string HttpBase { get; }
        public int TcpPort { get; }

        public HostFixture()
        {
            // Trimming the separator makes Name the last folder and Parent the one above it.
            var testBin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var root = testBin;
            while (!File.Exists(Path.Combine(root.FullName, "Calabash.sln"))) root = root.Parent;
            // Mirrors the test's configuration and framework folders:
            // bin/<configuration>/<framework> under ViewMiddleware.
            BinDir = Path.Combine(root.FullName, "ViewMiddleware", "bin", testBin.Parent.Name, testBin.Name);
            // Deleting both files means the wait below sees only what this run publishes.
            File.Delete(SettingFile);
            File.Delete(portFile);

            var layer1 = Path.Combine(BinDir, "Plugin", "Layer1");
            // Removed, so that the JS package test sees Layer1 set up afresh.
            if (Directory.Exists(layer1)) Directory.Delete(layer1, true);

            // The update-host stand-in, served as the README says, and the JS package addresses pointed at it.
            updateHost = Process.Start(new ProcessStartInfo("python3", "-m http.server 8123 --bind 127.0.0.1 -d " + Path.Combine(root.FullName, "stubs", "UpdateHost")) { RedirectStandardError = true });
            var psi = new ProcessStartInfo("dotnet", "ViewMiddleware.dll") { WorkingDirectory = BinDir, RedirectStandardOutput = true, RedirectStandardError = true };
            // JsQueryUrl1 to JsQueryUrl3 point at the update host on port 8123.
            for (int i = 1; i <= 3; i++) psi.Environment["JsQueryUrl" + i] = $"http://localhost:8123/peldator/layer{i}/widget.php?v=0";
            process = Process.Start(psi);
            // Output is read and dropped so the redirected pipes never fill and block the process.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            var until = DateTime.Now.AddSeconds(60);
            // Waits up to 60 s for both the layer urls and the TCP port.
            while (ReadUrls().Length == 0 || ReadPort() == 0)
            {
                if (process.HasExited) throw new Exception("ViewMiddleware exited at start (another instance running?)");
                if (DateTime.Now > until) throw new TimeoutException("ViewMiddleware did not publish its ports");
                Thread.Sleep(200);
            }
            HttpBase = ReadUrls()[0].Replace("/Plugin/Layer1", "");
            TcpPort = ReadPort();
        }

        /// <summary>The layer urls of the browser setting (flag, width, height, fps, count, 512-byte UTF-16 urls).</summary>
        public static string[] ReadUrls()
        {
            if (!File.Exists(SettingFile)) return new string[0];
            byte[] data = ReadShared(SettingFile);
            // Flag at 0, width 4, height 8, fps 12, count 16. Url i is 512 bytes at 20 + i*512, so
            // url 1 is at 532.
            if (data.Length < 20 || BitConverter.ToUInt32(data, 0) != 0x78563412) return new string[0];
            int count = BitConverter.ToInt32(data, 16);
            return Enumerable.Range(0, count).Select(i => Encoding.Unicode.GetString(data, 20 + i * 512, 512).Trim('\0')).ToArray();
        }

        static int ReadPort()
        {
            return File.Exists(portFile) ? BitConverter.ToInt32(ReadShared(portFile), 0) : 0;
        }

        static byte[] ReadShared(string path)
        {
            // ReadWrite sharing, since the service keeps the file open for writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var ms = new MemoryStream();
                fs.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public void Dispose()
        {
            // Killed without a graceful stop.
            process.Kill();
            process.WaitForExit(10000);
            updateHost.Kill();
        }
    }
}
