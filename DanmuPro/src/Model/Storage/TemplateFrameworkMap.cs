/*
 * Maps template ids to framework strings, loaded from JSON and written back as JSON through the
 * IJsonSerialize members. Deserialize merges entries into the single shared map through Push, and
 * FindFrameworkByID reads them back.
 */
using System.Collections.Generic;
using CalabashTools;
using DanmuPro.Conf;
using Calabash.Tools.Model.Serialize;

namespace DanmuPro.Model.Storage
{
    class TemplateFrameworkMap : IJsonSerialize
    {
        private static TemplateFrameworkMap _instance;

        private IDictionary<string, string> Map { get; set; }

        private TemplateFrameworkMap()
        {
            if (this.Map == null)
            {
                this.Map = new Dictionary<string, string>();
            }
        }

        internal static TemplateFrameworkMap Instance()
        {
            if (null == TemplateFrameworkMap._instance)
            {
                TemplateFrameworkMap._instance =
                    new TemplateFrameworkMap();
            }
            return TemplateFrameworkMap._instance;
        }

        public string Serialize()
        {
            return SerializeJson<IDictionary<string, string>>.ConvertJson(this.Map);
        }

        public void Deserialize(string text)
        {
            IDictionary<string, string> _map = SerializeJson<IDictionary<string, string>>.Instance(text);
            if (_map == null)
            {
                return;
            }

            // Merges rather than replaces: a key already present takes the incoming value, and
            // keys missing from the text stay as they are.
            foreach (string guid in _map.Keys)
            {
                this.Push(guid, _map[guid]);
            }
        }

        /// <summary>
        /// A null guid makes Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        internal string FindFrameworkByID(string guid)
        {
            if (this.Map == null)
            {
                return string.Empty;
            }
            else if (!this.Map.ContainsKey(guid))
            {
                // An unknown id yields DanmuConfig.DEFAULT_STRUCT, while the empty string is
                // returned only for a null map.
                return DanmuConfig.DEFAULT_STRUCT;
            }
            return this.Map[guid];
        }

        private void Push(string key, string val)
        {
            if (this.Map == null)
            {
                this.Map = new Dictionary<string, string>();
            }

            // Updating through the indexer when the key exists avoids the ArgumentException that
            // Dictionary.Add throws on a duplicate key.
            if (this.Map.ContainsKey(key))
            {
                this.Map[key] = val;
            }
            else
            {
                this.Map.Add(key, val);
            }
        }
    }
}
