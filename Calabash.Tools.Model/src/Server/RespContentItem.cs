/*
 * One response entry holding Id, Name, an update flag, URL, Dir and FileType as settable
 * properties; inherited Deserialize throws NotSupportedException.
 */
using Calabash.Tools.Model.Serialize;

namespace Calabash.Tools.Model.Server
{
    public class RespContentItem : JsonSerialize
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool HasUpdate { get; set; }

        public string URL { get; set; }

        public string Dir { get; set; }

        public int FileType { get; set; }
    }
}
