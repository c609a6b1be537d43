/*
 * Holds a download's URL, price and paid flag as a JsonSerialize data object.
 */
using Calabash.Serializer;
using System;

namespace DanmuPro.Market
{
    internal class DownloadInfo : JsonSerialize
    {
        public String url { get; set; }
        public Double price { get; set; }
        public Boolean ispay { get; set; }
    }
}
