using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;
using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Tests.Foundation;
using Calabash.Tools.Model.Protocol;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Calabash.Tests.AccountFramework
{
    /// <summary>
    /// Runs a copy of AccountFramework.exe as the README says (xvfb-run -a mono), with its own temp
    /// folder (port and Data2SH memory), its data upload hosts pointed at their stand-in
    /// (stubs/DataUploadHosts) through AccountFramework.exe.config, and a DataUpload stand-in that
    /// notes it was started.
    /// </summary>
    public sealed class AccountService : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own folder for the program copy, its config and TMPDIR.
        /// </summary>
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "af-" + Guid.NewGuid().ToString("N"));
        internal readonly string Temp;
        /// <summary>
        /// This folder is not per fixture, so tests keep apart by using fresh rooms.
        /// </summary>
        internal readonly string AppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calabash", "Service", "Cache", "AccountFramework");
        internal readonly StringBuilder Output = new StringBuilder();
        private readonly Process hosts;
        private readonly string hostsLog;
        private readonly Process xvfbRun;
        private readonly int port;

        public AccountService()
        {
            Temp = Path.Combine(Dir, "tmp");
            Directory.CreateDirectory(Temp);
            Directory.CreateDirectory(Path.Combine(Dir, "DataUpload"));
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The program is copied so the config written below applies only to this copy.
            foreach (string f in Directory.GetFiles(bin, "*.dll").Concat(new[] { Path.Combine(bin, "AccountFramework.exe") }))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            // The stand-in of the data upload hosts, on a free port it prints first.
            hostsLog = Path.Combine(Dir, "hosts.log");
            // The stub sits five folders above the test output folder.
            string stub = Path.Combine(bin, "..", "..", "..", "..", "..", "stubs", "DataUploadHosts", "hosts.py");
            hosts = Process.Start(new ProcessStartInfo("python3", "\"" + stub + "\" --port 0 --log \"" + hostsLog + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // With port 0 the stub picks a free port and prints its URL first; ReadLine blocks
            // until it does.
            string url = hosts.StandardOutput.ReadLine();
            File.WriteAllText(Path.Combine(Dir, "AccountFramework.exe.config"), "<configuration><appSettings>"
                + "<add key=\"DATA_UPLOAD_CHECK\" value=\"" + url + "/check\" />"
                + "<add key=\"DATA_UPLOAD_CONFIG_URL\" value=\"" + url + "/signin/ctrol.php\" />"
                + "</appSettings></configuration>");
            string upload = Path.Combine(Dir, "DataUpload", "DataUpload.exe");
            // A shell script under the exe name: each start appends to started.txt, then it stays
            // alive 5 s.
            File.WriteAllText(upload, "#!/bin/sh\necho started >> \"$(dirname \"$0\")/started.txt\"\nsleep 5\n");
            Process.Start("chmod", "+x " + upload).WaitForExit();

            var info = new ProcessStartInfo("xvfb-run", "-a mono \"" + Path.Combine(Dir, "AccountFramework.exe") + "\" -version")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // Mono takes its temp folder from TMPDIR, so the port file and Data2SH land in Temp.
            info.EnvironmentVariables["TMPDIR"] = Temp;
            // Makes mono resolve paths without regard to case or separator.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            xvfbRun = Process.Start(info);
            // Output and error lines arrive on different threads, and StringBuilder needs the
            // lock.
            xvfbRun.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            xvfbRun.ErrorDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
            xvfbRun.BeginOutputReadLine();
            xvfbRun.BeginErrorReadLine();
            string portFile = Path.Combine(Temp, "AccountIPCScoketPort");
            // Up to 300 tries of 100 ms, about 30 s.
            for (int i = 0; i < 300 && port == 0; i++)
            {
                Thread.Sleep(100);
                // Four bytes at least, so a file still being written is not read short; the port
                // is an Int32 in machine byte order.
                if (File.Exists(portFile) && new FileInfo(portFile).Length >= 4)
                    port = BitConverter.ToInt32(File.ReadAllBytes(portFile), 0);
            }
            if (port == 0) throw new InvalidOperationException("AccountFramework did not publish its port: " + Output);
        }

        /// <summary>A client of the service, past its welcome message.</summary>
        internal TestClient Connect()
        {
            // Requests sent before the welcome may reach the service before it listens to the client.
            TestClient client = new TestClient(port);
            Next<WelcomeResp>(client);
            return client;
        }

        /// <summary>Sends the request and returns the first reply of type T carrying its BusinessId.</summary>
        internal static T Ask<T>(TestClient client, IRequest request) where T : class, IResponse
        {
            // A BusinessId is needed to tell this request's reply from others.
            if (request.BusinessId == null) request.BusinessId = Guid.NewGuid().ToString("N");
            client.Send(request);
            // Every message that does not match is dropped, and the loop never ends if no reply
            // comes.
            while (true)
            {
                T reply = client.Receive<IMessage>() as T;
                if (reply != null && reply.BusinessId == request.BusinessId) return reply;
            }
        }

        /// <summary>The next message of type T.</summary>
        internal static T Next<T>(TestClient client) where T : class, IMessage
        {
            while (true)
            {
                T reply = client.Receive<IMessage>() as T;
                if (reply != null) return reply;
            }
        }

        internal static UniqueRoom NewRoom()
        {
            // Random room names keep tests apart in the shared app-data folder.
            return new UniqueRoom("Douyu", "t" + Guid.NewGuid().ToString("N").Substring(0, 10));
        }

        internal static Anchor AnchorOf(UniqueRoom room)
        {
            return new Anchor(room, "a-" + room.RoomName).Rename("Anchor " + room.RoomName);
        }

        /// <summary>What the data upload hosts were asked so far, a "GET path?query" a line.</summary>
        internal string[] HostRequests()
        {
            return File.Exists(hostsLog) ? File.ReadAllLines(hostsLog) : new string[0];
        }

        /// <summary>The room's score folder under the app-data folder.</summary>
        internal string RoomFolder(UniqueRoom room)
        {
            // Tests rely on this being the folder the service writes the room's score files to.
            return Path.Combine(AppData, room.GetHashCode().ToString());
        }

        public void Dispose()
        {
            // Ends the mono child of xvfb-run by its id; xvfb-run then ends its X server and exits.
            foreach (string stat in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])).Select(d => Path.Combine(d, "stat")))
            {
                string[] fields;
                // A process may exit during the scan; its entry is skipped.
                try { fields = File.ReadAllText(stat).Split(')').Last().Trim().Split(' '); } catch (Exception) { continue; }
                if (fields[1] == xvfbRun.Id.ToString() && File.ReadAllText(Path.Combine(Path.GetDirectoryName(stat), "cmdline")).Contains("AccountFramework.exe"))
                    Process.GetProcessById(int.Parse(Path.GetFileName(Path.GetDirectoryName(stat)))).Kill();
            }
            xvfbRun.WaitForExit(10000);
            hosts.Kill();
            // Failures to delete are ignored.
            try { Directory.Delete(Dir, true); } catch (Exception) { }
        }
    }
}
