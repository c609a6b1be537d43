/*
 * JSON-serializable record of a built-in template config: template, name, thumbnail URL, labels
 * string and a second stamp.
 */
using Calabash.Serializer;
using CalabashTools;

namespace DanmuPro.Market.Local {
    class TemplateConfigBuiltin : JsonSerialize {
        public string template { get; set; }
        public string name { get; set; }
        public string thum_url { get; set; }
        public string labels { get; set; }
        public long secondstamp { get; set; }
    }
}
