/*
 * Bundles the framework mapping, master and sub navigations and template lists into one response
 * cache that expires three days after ResetDeadline. The constructor fills every collection with
 * an empty instance, so a fresh snapshot can be read and serialized at once.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Market.Cache {
    class MarketSnapshot : ResponseCache {
        private const int CACHE_CYCLE = 259200; // 3Day

        public IDictionary<string, string> framework_mapping { get; set; }
        public IList<NavigationTitle> master_navigations { get; set; }
        public IDictionary<int, IList<NavigationTitle>> sub_navigations { get; set; }
        public IDictionary<int, IList<TemplateInfo>> template_mapping { get; set; }

        internal MarketSnapshot() {
            this.type = Encrypt.TEXT("MarketSnapshot");
            InitPropertys();
        }

        /// <summary>
        /// CACHE_CYCLE is 259200 seconds, three days of 86400; from stamp 5000 the deadline becomes
        /// 264200.
        /// </summary>
        internal void ResetDeadline() {
            this.deadline = DateTimeBLL.CurrentSecondStamp() + CACHE_CYCLE;
        }

        private void InitPropertys() {
            if (framework_mapping == null) {
                framework_mapping = new Dictionary<string, string>();
            }
            if(master_navigations == null) {
                master_navigations = new List<NavigationTitle>();
            }
            if(sub_navigations == null) {
                sub_navigations = new Dictionary<int, IList<NavigationTitle>>();
            }
            if(template_mapping == null) {
                template_mapping = new Dictionary<int, IList<TemplateInfo>>();
            }
        }
    }
}
