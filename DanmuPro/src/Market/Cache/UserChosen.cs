/*
 * Records which template mid each user has chosen and mirrors the map to user_chosen.json in the
 * market cache folder. Every mutating call writes the whole map to disk at once. Lookups report
 * "None" both for unknown users and for users whose choice was cleared.
 */
using CalabashTools;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.IO;

namespace DanmuPro.Market.Cache {
    class UserChosen {
        private readonly string LOCAL_PATH = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Market", "user_chosen.json");
        internal IDictionary<string, string> ChosenMap { get; set; }

        internal UserChosen() {
            if(ChosenMap == null) {
                ChosenMap = new Dictionary<string, string>();
            }
        }

        internal void Localize() {
            if (this.ChosenMap != null) {
                FileInfo info = new FileInfo(LOCAL_PATH);
                DirectoryBLL.CreateFolder(info.Directory.FullName, FileAttributes.Normal);

                string data = SerializeJson<IDictionary<string, string>>.ConvertJson(this.ChosenMap);
                FileIO.Write2FileNoBom(LOCAL_PATH, data, false);
            }
        }

        internal void LoadChoseMap() {
            string data = FileIO.ReadFromFile2(LOCAL_PATH, false);
            // An empty or missing file, or one that does not parse, keeps the current map.
            if (string.IsNullOrEmpty(data)) {
                return;
            }
            IDictionary<string, string> temp = SerializeJson<IDictionary<string, string>>.Instance(data);
            if (temp != null) {
                ChosenMap = temp;
            }
        }

        internal void Add(string userId, string mid) {
            if (ChosenMap == null) {
                ChosenMap = new Dictionary<string, string>();
            }
            // Adding again for the same user overwrites the earlier choice, so each user has at
            // most one mid.
            if (ChosenMap.ContainsKey(userId)) {
                ChosenMap[userId] = mid;
            } else {
                ChosenMap.Add(userId, mid);
            }
            Localize();
        }

        internal void Remove(string userId, string mid) {
            if(string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(mid)) {
                return;
            }
            if(ChosenMap == null) {
                return;
            }
            // The stored value becomes "None" whatever it held; mid is only checked for being
            // non-empty and is not compared with it. The user key stays, unlike in RemoveUser.
            if (ChosenMap.ContainsKey(userId)) {
                ChosenMap[userId] = "None";
                Localize();
            }
        }

        internal string GetTemplateIdByUser(string userId) {
            if (ChosenMap != null) {
                if (!ChosenMap.ContainsKey(userId)) {
                    return "None";
                }
                return ChosenMap[userId];
            }
            return "None";
        }

        internal void RemoveUser(string userId) {
            if(ChosenMap == null) {
                ChosenMap = new Dictionary<string, string>();
            }
            // Deletes the key entirely and still persists, even when the user was absent.
            if (ChosenMap.ContainsKey(userId)) {
                ChosenMap.Remove(userId);
            }
            Localize();
        }
    }
}
