/*
 * Caches a list of label attributes as a response cache whose deadline is pushed three days past
 * the current second stamp.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Market.Cache {
    class LabelAttributeList : ResponseCache {
        private const int CACHE_CYCLE = 259200; // 3Day

        public IList<LabelAttribute> labels { get; set; }

        internal LabelAttributeList() {
            this.type = "LabelAttributeList";
        }

        internal void ResetDeadline() {
            // CACHE_CYCLE is 259200 seconds; from stamp 1000 the deadline becomes 260200.
            this.deadline = DateTimeBLL.CurrentSecondStamp() + CACHE_CYCLE;
        }
    }
}
