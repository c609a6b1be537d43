/*
 * JSON-serializable response carrying a code, message, page size as a string, a list of template
 * entries and a second stamp.
 */
using Calabash.Serializer;
using CalabashTools;
using DanmuPro.Market.Cache;
using System.Collections.Generic;

namespace DanmuPro.Market.Response {
    class TemplateListResponse : JsonSerialize, IResponse {
        public int code { get; set; }
        public string msg { get; set; }
        public string page_size { get; set; }
        public IList<TemplateInfo> data { get; set; }
        public long secondstamp { get; set; }
    }
}
