/*
 * Holds a template's detail fields, mostly strings plus an int dtimes count, and a list of
 * TemplateHistory records, all through JsonSerialize.
 */
using System;
using System.Collections.Generic;
using Calabash.Serializer;

namespace DanmuPro.Market
{
    internal class TemplateDetailInfo : JsonSerialize
    {
        public String name { set; get; }
        public int dtimes { set; get; }
        public string provider { set; get; }
        public String thum_url { set; get; }
        public String preview { set; get; }
        public String info { set; get; }
        /// <summary>
        /// Labels arrive as one string here, not as LabelAttribute objects.
        /// </summary>
        public String labels { set; get; }
        public String size { set; get; }
        /// <summary>
        /// Nothing here creates this list, so it stays null until it is set.
        /// </summary>
        public IList<TemplateHistory> history { set; get; }
    }
}
