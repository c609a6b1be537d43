/*
 * Holds a setup-guide version and an "initialized" flag, and round-trips them through JSON as a
 * dictionary with the keys "Version" and "Initialed". A new instance starts at CURRENT_VERSION and
 * not initialized. Deserialize then overwrites either value only when its key is present.
 * IsVersionConsistency reports whether the loaded version still equals CURRENT_VERSION, and
 * ResetVersion brings it back.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model.Settings
{
    using CalabashTools;
    using Calabash.Tools.Model.Serialize;


    /// <summary>
    /// 新手指南（对于新安装的弹幕姬时）
    /// </summary>
    class InitialStartupModel : IJsonSerialize
    {
        /// <summary>
        /// Raising this makes any stored Version lower than it fail IsVersionConsistency until
        /// ResetVersion is called.
        /// </summary>
        private const int CURRENT_VERSION = 1;

        /// <summary>
        /// 新手指南版本
        /// </summary>
        internal int Version { get; private set; }
        /// <summary>
        /// 是否初始化
        /// </summary>
        internal bool Initialed { get; private set; }


        internal InitialStartupModel()
        {
            Version = CURRENT_VERSION;
            Initialed = false;
        }

        internal bool IsVersionConsistency()
        {
            return Version == CURRENT_VERSION;
        }

        internal void ResetVersion()
        {
            Version = CURRENT_VERSION;
        }

        internal void SetInitialed(bool initialed)
        {
            Initialed = initialed;
        }

        public string Serialize()
        {
            IDictionary<string, Object> dic = new Dictionary<string, Object>();
            dic.Add("Version", Version);
            dic.Add("Initialed", Initialed);
            return SerializeJson<IDictionary<string, Object>>.ConvertJson(dic);
        }

        public void Deserialize(string text)
        {
            // Empty or unparsable text leaves both properties as they were.
            if (string.IsNullOrEmpty(text))
                return;
            IDictionary<string, Object> dic = SerializeJson<IDictionary<string, Object>>.Instance(text);
            if (dic == null)
                return;
            int version = 0;
            if (dic.ContainsKey("Version"))
            {
                // A value that does not parse as an int still assigns Version, as 0 from TryParse,
                // which never equals CURRENT_VERSION.
                int.TryParse(dic["Version"].ToString(), out version);
                Version = version;
            }
            bool initialed = false;
            if (dic.ContainsKey("Initialed"))
            {
                // A value other than "True" or "False" (any case) sets Initialed to false.
                bool.TryParse(dic["Initialed"].ToString(), out initialed);
                Initialed = initialed;
            }
        }
    }
}
