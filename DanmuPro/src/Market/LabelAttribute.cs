/*
 * Holds a label's id, name and color as a JsonSerialize data object.
 */
using Calabash.Serializer;

namespace DanmuPro.Market
{
    internal class LabelAttribute : JsonSerialize
    {
        public int id { get; set; }
        public string name { get; set; }
        public string color { get; set; }
    }
}
