/*
 * Template-detail reply; MarketProxy keeps only the first entry of data, stored under the
 * requested template id.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Market.Response
{
    class TemplateDetailResponse : JsonSerialize, IResponse
    {
        public int code { get; set; }

        public string msg { get; set; }

        public IList<TemplateDetailInfo> data { get; set; }

        public long secondstamp { get; set; }
    }
}
