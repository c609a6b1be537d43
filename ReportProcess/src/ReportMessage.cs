/*
 * Collects usage events and posts each one as a JSON object to an HTTP endpoint, with the event
 * kind as the last URL segment. The constructor reads an identifier from an ini file under the
 * roaming application data folder and resolves the host's address once, then every payload carries
 * both. Voice usage is counted by AddVoiceCount and flushed by a background loop every two
 * minutes. Any posting failure is swallowed inside PostUrl, so no send method throws from the
 * request itself.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace ReportProcess {
    public class ReportMessage : IReportMessage {
        private string postUrl = "http://assistant-test.example:10086/api/MessageProcess/";
        private string calabashId;
        private string dormelorId = "";
        private string ip;
        private string speaker = "";
        private int voiceCount;
        private bool sendVoiceSwitch = true;

        private string versionName = "5.5.4";

        private static ReportMessage uniqueInstance;

        /// <summary>
        /// Lazily creates one shared instance, but the public constructor lets other instances
        /// exist, each starting its own flush loop.
        /// </summary>
        public static ReportMessage GetInstance() {
            if (uniqueInstance == null) {
                uniqueInstance = new ReportMessage();
            }
            return uniqueInstance;
        }

        public ReportMessage() {
            Init();
        }

        private void Init() {
            string filename = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "CalabashTools", "pluginsinfo.ini");
            string result = "";
            if (File.Exists(filename)) {
                using (StreamReader sr = new StreamReader(filename))
                {
                    // Takes only the first line beginning with "info=" and keeps the rest of that
                    // line, so "info=abc" yields "abc"; with no match or no file, calabashId ends
                    // up empty.
                    Regex regex = new Regex(@"info=[^\r\n]+");
                    String temp = "";
                    string iniText = sr.ReadToEnd();
                    temp = regex.Match(iniText).Value;
                    result = (temp + "").Replace("info=", "");
                }
            }
            // Uses whichever address comes first in the resolved list for this host name.
            ip = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList.GetValue(0).ToString();
            calabashId = result;
            // Runs for the lifetime of the process, waking every two minutes and posting only when
            // voice events have been counted since the last flush.
            Task.Factory.StartNew(() => {
                while (true) {
                    if (voiceCount > 0) {
                        SendVoiceTimely();
                    }
                    Thread.Sleep(TimeSpan.FromMinutes(2));
                }
            });
        }

        public void SetDormelorId(string dormelorId) {
            this.dormelorId = dormelorId;
        }

        public void SendSplashClick() {
            JObject dataJo = new JObject();
            dataJo.Add("ip", ip);
            dataJo.Add("calabashId", calabashId);
            dataJo.Add("version", versionName);
            string postData = JsonConvert.SerializeObject(dataJo);
            PostUrl(postData, "splashClick");
        }

        /// <summary>
        /// Maps vipType 1 to "normalVip" and 2 to "upperVip"; 0 and any other value stay "noVip".
        /// </summary>
        public void SendDanmu(string platformId, string roomName, int vipType = 0) {
            string vip = "noVip";
            if (vipType == 0) {
                vip = "noVip";
            }
            else if (vipType == 1) {
                vip = "normalVip";
            }
            else if (vipType == 2) {
                vip = "upperVip";
            }
            JObject dataJo = new JObject();
            dataJo.Add("ip", ip);
            dataJo.Add("calabashId", calabashId);
            dataJo.Add("platformId", platformId);
            dataJo.Add("roomName", roomName);
            dataJo.Add("vip", vip);
            dataJo.Add("version", versionName);
            string postData = JsonConvert.SerializeObject(dataJo);
            PostUrl(postData, "danmu");
        }

        public void SendVoice(string server) {
            // The switch is flipped only inside this branch, so after the first post it stays
            // false and later calls send nothing.
            if (sendVoiceSwitch) {
                JObject dataJo = new JObject();
                dataJo.Add("ip", ip);
                dataJo.Add("calabashId", calabashId);
                dataJo.Add("server", server);
                string postData = JsonConvert.SerializeObject(dataJo);
                PostUrl(postData, "voice");
                sendVoiceSwitch = !sendVoiceSwitch;
            }
        }

        public void SendSignIn() {
            JObject dataJo = new JObject();
            dataJo.Add("ip", ip);
            dataJo.Add("calabashId", calabashId);
            dataJo.Add("version", versionName);
            string postData = JsonConvert.SerializeObject(dataJo);
            PostUrl(postData, "signIn");
        }

        /// <summary>
        /// Keeps only the most recent speaker, while the count keeps growing until the background
        /// loop flushes it.
        /// </summary>
        public void AddVoiceCount(string speaker) {
            this.speaker = speaker;
            voiceCount++;
        }

        private void SendVoiceTimely() {
            JObject dataJo = new JObject();
            dataJo.Add("ip", ip);
            dataJo.Add("calabashId", calabashId);
            dataJo.Add("dormelorId", dormelorId);
            dataJo.Add("speaker", speaker);
            dataJo.Add("count", voiceCount);
            dataJo.Add("version", versionName);
            string postData = JsonConvert.SerializeObject(dataJo);
            PostUrl(postData, "baiduVoice");
            // Reset happens whether or not the post succeeded, because PostUrl reports failure
            // through its return value, which is ignored here.
            voiceCount = 0;
        }

        /// <summary>
        /// Appends the api name to the base URL, for example ".../MessageProcess/" plus "danmu",
        /// sends the UTF-8 JSON body, and returns the response text or "Post Error" on any
        /// exception.
        /// </summary>
        private string PostUrl(string postData, string api) {
            try {
                // Sets the protocol process-wide on every call, which affects other HTTP requests
                // made in the same process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                string returnStr = "";
                byte[] data;
                HttpWebRequest request;
                request = (HttpWebRequest)HttpWebRequest.Create(postUrl + api);
                request.Method = "POST";
                // An 800 millisecond timeout keeps the calling thread from waiting long on an
                // unreachable server.
                request.Timeout = 800;
                request.ContentType = "application/json";
                data = Encoding.UTF8.GetBytes(postData);
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream()) {
                    s.Write(data, 0, data.Length);
                    s.Close();
                }
                using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.UTF8)) {
                    returnStr = sr.ReadToEnd();
                }
                return returnStr;
            }
            catch (Exception) {
                return "Post Error";
            }
        }
    }
}
