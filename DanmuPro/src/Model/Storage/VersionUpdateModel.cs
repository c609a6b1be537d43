/*
 * Holds one shared set of version-update fields, which can be serialized through its JsonSerialize
 * base. Instance creates it lazily with no update pending.
 */
using Calabash.Tools.Model.Serialize;

namespace DanmuPro.Model.Storage
{
    internal class VersionUpdateModel : JsonSerialize
    {
        private static VersionUpdateModel _instance;

        /// <summary>
        /// Only NeedUpdate, Code, Name and ForceUpdate get defaults here. URL, Content and MD5 stay
        /// null until they are assigned.
        /// </summary>
        private VersionUpdateModel()
        {
            NeedUpdate = false;
            Code = 0;
            Name = "";
            ForceUpdate = false;
        }

        internal static VersionUpdateModel Instance()
        {
            if (_instance == null)
            {
                _instance = new VersionUpdateModel();
            }

            return _instance;
        }

        public bool NeedUpdate { get; set; }
        public int Code { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public string Content { get; set; }
        public string MD5 { get; set; }
        public bool ForceUpdate { get; set; }
    }
}
