using Calabash.Serializer;

namespace DanmuPro.Market.Cache {
    /// <summary>
    /// Base for expiring cache files: type names the kind of cache, deadline is the expiry in
    /// seconds.
    /// </summary>
    class ResponseCache : JsonSerialize, ICache {
        /// <summary>
        /// 缓存类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 有效截止时间戳
        /// 以秒为单位计算
        /// </summary>
        public int deadline { get; set; }
    }
}
