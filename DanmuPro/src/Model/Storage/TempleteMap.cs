/*
 * Keeps one shared map from template id to template path. Instance creates the map lazily and
 * seeds it with a default entry. Add inserts or overwrites an entry, Remove deletes an id if
 * present, and QueryTempleteRuntimePath reads a path back.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Model.Storage
{
    internal class TempleteMap
    {
        private IDictionary<string, string> _dict;
        private static TempleteMap _instance;

        private TempleteMap()
        {
            if (_dict == null)
            {
                _dict = new Dictionary<string, string>();
                // The seed entry's key is Encrypt.TEXT applied to "None", and its value is
                // DanmuConfig.DEFAULT_TEMPLETE, so that key resolves before any Add call.
                _dict.Add(CalabashTools.Encrypt.TEXT("None"), Conf.DanmuConfig.DEFAULT_TEMPLETE);
            }
        }

        internal static TempleteMap Instance()
        {
            if (_instance == null)
            {
                _instance = new TempleteMap();
            }

            return _instance;
        }

        internal void Add(string templeteId, string templetePath)
        {
            if(_dict == null)
            {
                return;
            }

            // Adding an existing id replaces its path instead of throwing, so two Adds with one id
            // keep only the second path.
            if (_dict.ContainsKey(templeteId))
            {
                _dict[templeteId] = templetePath;
            }
            else
            {
                _dict.Add(templeteId, templetePath);
            }
        }

        internal void Remove(string templeteId)
        {
            if (_dict == null)
            {
                return;
            }

            if (_dict.ContainsKey(templeteId))
            {
                _dict.Remove(templeteId);
            }
        }

        internal string QueryTempleteRuntimePath(string id)
        {
            if (_dict == null)
            {
                return "";
            }

            // An unknown id returns "" instead of throwing, so callers must treat an empty result
            // as not found.
            if (!_dict.ContainsKey(id))
            {
                return "";
            }

            return _dict[id];
        }

    }
}
