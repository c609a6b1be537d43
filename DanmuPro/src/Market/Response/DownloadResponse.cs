/*
 * Download-link reply parsed from JSON; MarketProxy uses only the first entry of data, or null
 * when it is missing.
 */
using System.Collections.Generic;
using Calabash.Serializer;

namespace DanmuPro.Market.Response
{
    class DownloadResponse : JsonSerialize, IResponse
    {
        public int code { get; set; }

        public string msg { get; set; }

        public IList<DownloadInfo> data { get; set; }

        public long secondstamp { get; set; }
    }
}
