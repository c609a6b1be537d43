/*
 * Response cache holding a list of label attributes; ResetDeadline sets its expiry 259200 seconds,
 * three days, past now.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Market.Cache {
    class TemplateList : ResponseCache {
        private const int CACHE_CYCLE = 259200; // 3Day

        public IList<LabelAttribute> labels { get; set; }

        internal TemplateList() {
            this.type = "TemplateList";
        }

        internal void ResetDeadline() {
            this.deadline = DateTimeBLL.CurrentSecondStamp() + CACHE_CYCLE;
        }
    }
}
