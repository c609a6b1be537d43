// Stand-in for the maker's Calabash.Statistical (not shipped): its config auditor sent the app's
// settings file to the maker's server, a host. This one keeps a copy of each file in the audit
// folder it is given and answers with the paths it kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Calabash.Statistical.Auditor
{
    public class AuditorParams
    {
        public int PlatformId { get; set; }
        public string RoomName { get; set; }
        public int PluginId { get; set; }
        public int Version { get; set; }
        public string MachineGuid { get; set; }
    }

    public class ConfigAuditor
    {
        private readonly string _folder;
        private readonly List<string> _files = new List<string>();

        public ConfigAuditor(string folder)
        {
            _folder = folder;
        }

        public void Add(string file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                _files.Add(file);
            }
        }

        public void SubmitAsync(AuditorParams param, Action<string> callback)
        {
            Task.Run(() =>
            {
                Directory.CreateDirectory(_folder);
                List<string> kept = new List<string>();
                foreach (string file in _files)
                {
                    if (!File.Exists(file)) continue;
                    string copy = Path.Combine(_folder, Path.GetFileName(file));
                    File.Copy(file, copy, true);
                    kept.Add(copy);
                }
                callback?.Invoke(string.Join(";", kept));
            });
        }
    }
}
