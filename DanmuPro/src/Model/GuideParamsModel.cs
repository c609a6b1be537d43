/*
 * JSON-serializable pair of a Version number and a Guid string.
 */
using Calabash.Tools.Model;
using Calabash.Tools.Model.Serialize;
using CalabashTools;

namespace DanmuPro.Model
{
    internal class GuideParamsModel : JsonSerialize
    {
        public int Version { get; set; }
        public string Guid { get; set; }
    }
}
