/*
 * Framework-mapping reply; from each dictionary in data, MarketProxy keeps only its first
 * key/value pair and skips empty ones.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Market.Response
{
    class FrameworkMappingResponse : JsonSerialize, IResponse
    {
        public int code { get; set; }

        public string msg { get; set; }

        public IList<IDictionary<string ,string>> data { get; set; }

        public long secondstamp { get; set; }
    }
}
