/*
 * Keeps a dictionary of template entries keyed by mid, each with base info and access permissions,
 * and mirrors it to template.json in the market cache folder. LoadLocalTemplates replaces the
 * dictionary from that file, and Localize writes it back. RemoveTemplateFromUser revokes one
 * user's access to one template, notifies the handler registered through
 * RegisteTemplateRemoveEvent, then persists the result. The dictionary starts empty, so removals
 * made before loading work on an empty set.
 */
using Calabash.Serializer;
using CalabashTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace DanmuPro.Market.Cache {
    class LocalTemplate {
        private readonly string LOCAL_PATH = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Market", "template.json");
        private TemplateRemoveHandler _templateRemoveHandler;
        internal IDictionary<string, TemplateInfo> Templates { get; private set; }

        internal LocalTemplate() {
            if(Templates == null) {
                Templates = new Dictionary<string, TemplateInfo>();
            }
        }

        internal void Localize() {
            if (this.Templates != null) {
                FileInfo info = new FileInfo(LOCAL_PATH);
                // The folder is created first so the write has a directory to go into on a fresh
                // cache path.
                DirectoryBLL.CreateFolder(info.Directory.FullName, FileAttributes.Normal);

                string data = SerializeJson<IDictionary<string, TemplateInfo>>.ConvertJson(this.Templates);
                FileIO.Write2FileNoBom(LOCAL_PATH, data, false);
            }
        }

        internal void LoadLocalTemplates() {
            string data = FileIO.ReadFromFile2(LOCAL_PATH, false);
            // A missing or empty file leaves the current dictionary untouched, and so does a file
            // that does not parse to a dictionary, since only a non-null result replaces it.
            if(string.IsNullOrEmpty(data)) {
                return;
            }
            IDictionary<string, TemplateInfo> temp = SerializeJson<IDictionary<string, TemplateInfo>>.Instance(data);
            if (temp != null) {
                Templates = temp;
            }
        }

        internal void RemoveTemplateFromUser(string userId, string mid) {
            if(Templates == null) {
                return;
            }

            bool needLocalize = false;
            // Keys are unique, so at most one entry matches mid; the loop only edits that entry's
            // permissions and never adds or removes keys, which keeps the enumeration valid.
            foreach (var v in this.Templates) {
                if (v.Key.Equals(mid)) {
                    Permissions per = v.Value.permissions;
                    // For a private template only its owner loses it, by clearing the owner;
                    // protected removes the user from the allow set, and public adds the user to
                    // the blacklist. The limit must be non-null for the matched entry, since
                    // Equals is called on it.
                    if (per.limit.Equals("private") && per.owner.Equals(userId)) {
                        per.owner = string.Empty;
                        needLocalize = true;
                    }
                    if (per.limit.Equals("protected")) {
                        per.allows.Remove(userId);
                        needLocalize = true;
                    }
                    if (per.limit.Equals("public")) {
                        per.blacklist.Add(userId);
                        needLocalize = true;
                    }
                }
            }
            if (needLocalize) {
                if(_templateRemoveHandler != null) {
                    // The handler runs before a private entry is removed, so it can still find
                    // that entry in Templates.
                    _templateRemoveHandler(this, mid);
                }
                // Only a private entry is removed as a whole; other limits keep the entry with
                // this user's access change.
                if(this.Templates != null && this.Templates.ContainsKey(mid)
                    && this.Templates[mid].permissions.limit.Equals("private")) {
                    this.Templates.Remove(mid);
                }
            }
            // Writes to disk on every call, even when nothing matched.
            this.Localize();
        }

        internal void RegisteTemplateRemoveEvent(TemplateRemoveHandler handler) {
            _templateRemoveHandler = handler;
        }

        internal class TemplateInfo : JsonSerialize {
            public BaseInfo template_info { get; set; }
            public Permissions permissions { get; set; }

            internal TemplateInfo() {
                if (this.template_info == null) {
                    this.template_info = new BaseInfo();
                }
                if(this.permissions == null) {
                    this.permissions = new Permissions();
                }
            }
        }

        internal class BaseInfo : JsonSerialize {
            public string mid { get; set; }
            public string name { get; set; }
            public string path { get; set; }
            public string md5 { get; set; }
            public string thum { get; set; }
            public string preview { get; set; }
        }

        internal class Permissions : JsonSerialize {
            public string owner { get; set; }
            public string limit { get; set; }
            public ISet<string> allows { get; set; }
            public ISet<string> blacklist { get; set; }

            internal Permissions() {
                if(this.allows == null) {
                    this.allows = new HashSet<string>();
                }
                if(this.blacklist == null) {
                    this.blacklist = new HashSet<string>();
                }
            }
        }
    }
}
