/*
 * Holds the market's in-memory lookup tables: label attributes and template details keyed by
 * string, a string-to-string framework mapping, the master navigation list, and navigation, index
 * and template lists keyed by int. The constructor gives each collection an empty instance, so
 * callers can read and add without null checks.
 */
using CalabashTools;
using System.Collections.Generic;

namespace DanmuPro.Market.Cache {
    class MarketCachePool {
        internal IDictionary<string, LabelAttribute> LabelAttributes { get; private set; }
        internal IDictionary<string, string> TemplateFrameworkMapping { get; private set; }
        /// <summary>
        /// Unlike the other tables this one has a settable property, so callers may swap in a whole
        /// new list; code holding the old reference will not see the change.
        /// </summary>
        internal IList<NavigationTitle> MasterNavigations { get; set; }
        internal IDictionary<int, IList<NavigationTitle>> SubNavigationDict { get; private set; }
        internal IDictionary<int, int> SubInvertedIndexDict { get; private set; }
        internal IDictionary<int, IList<TemplateInfo>> TemplateListDict { get; private set; }
        internal IDictionary<string, TemplateDetailInfo> TemplateDetailDict { get; private set; }

        internal MarketCachePool() {
            if (LabelAttributes == null) {
                LabelAttributes = new Dictionary<string, LabelAttribute>();
            }
            if (TemplateFrameworkMapping == null) {
                TemplateFrameworkMapping = new Dictionary<string, string>();
            }
            if (MasterNavigations == null) {
                MasterNavigations = new List<NavigationTitle>();
            }
            if (SubNavigationDict == null) {
                SubNavigationDict = new Dictionary<int, IList<NavigationTitle>>();
            }
            if (SubInvertedIndexDict == null) {
                SubInvertedIndexDict = new Dictionary<int, int>();
            }
            if (TemplateListDict == null) {
                TemplateListDict = new Dictionary<int, IList<TemplateInfo>>();
            }
            if(TemplateDetailDict == null) {
                TemplateDetailDict = new Dictionary<string, TemplateDetailInfo>();
            }
        }
    }
}
