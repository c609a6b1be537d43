/*
 * Caches template details keyed by string in a response cache whose deadline ResetDeadline sets
 * five days ahead.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Market.Cache {
    class TemplateDetailMapping : ResponseCache {
        private const int CACHE_CYCLE = 432000; // 5Day

        public IDictionary<string, TemplateDetailInfo> mapping { get; set; }

        internal TemplateDetailMapping() {
            this.type = "TemplateDetailMapping";
            if (this.mapping == null) {
                this.mapping = new Dictionary<string, TemplateDetailInfo>();
            }
        }

        internal void ResetDeadline() {
            // 432000 seconds is five days; from stamp 1000 the deadline is 433000.
            this.deadline = DateTimeBLL.CurrentSecondStamp() + CACHE_CYCLE;
        }
    }
}
