/*
 * Top-level navigation reply; MarketProxy treats a null reply or null data as failure and keeps
 * the previous snapshot.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Market.Response
{
    class MasterNavigationResponse : JsonSerialize, IResponse
    {
        public int code { get; set; }

        public string msg { get; set; }

        public IList<NavigationTitle> data { get; set; }

        public long secondstamp { get; set; }
    }
}
