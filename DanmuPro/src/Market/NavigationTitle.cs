/*
 * Holds a navigation entry's id, name, prior value and hot flag as a JsonSerialize data object.
 */
using Calabash.Serializer;

namespace DanmuPro.Market
{
    internal class NavigationTitle : JsonSerialize
    {
        public int id { get; set; }
        public string name { get; set; }
        public int prior { get; set; }
        public bool hot { get; set; }
    }
}
