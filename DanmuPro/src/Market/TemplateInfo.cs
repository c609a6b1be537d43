/*
 * Holds the summary fields of one template entry as a JsonSerialize data object.
 */
using Calabash.Serializer;
using System;

namespace DanmuPro.Market
{
    internal class TemplateInfo : JsonSerialize
    {
        public String id { get; set; }
        public String name { get; set; }
        public Int32 prior { get; set; }
        public Boolean hot { get; set; }
        public String thum_url { get; set; }
        public String labels { get; set; }
        /// <summary>
        /// The creation time is kept as a raw string and is not parsed into a date.
        /// </summary>
        public String ctime { get; set; }
        public Boolean isnew { get; set; }
    }
}
