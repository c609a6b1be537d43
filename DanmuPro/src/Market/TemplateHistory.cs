/*
 * Holds one history record, a user string and an int secondstamp.
 */
using Calabash.Serializer;

namespace DanmuPro.Market
{
    internal class TemplateHistory : JsonSerialize
    {
        public string user { get; set; }
        public int secondstamp { get; set; }
    }
}
