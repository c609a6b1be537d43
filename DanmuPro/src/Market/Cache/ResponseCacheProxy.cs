/*
 * Loads and saves two response caches, a label attribute list and a market snapshot, as
 * label_attributes.cache and snapshot.cache under the market cache folder. Load reads both and
 * falls back to new empty objects when a file yields nothing, so both properties are non-null
 * afterwards. Localize serializes whatever the properties hold, so it should run after Load or
 * after they are assigned.
 */
using CalabashTools;
using System.IO;

namespace DanmuPro.Market.Cache {
    class ResponseCacheProxy {
        private const string LABEL_ATTRIBUTE_LIST_FILE = "label_attributes.cache";
        private const string MARKET_SNAPSHOT_FILE = "snapshot.cache";

        private int CacheCycle { get; set; }
        internal string CacheDir { get; set; }

        internal LabelAttributeList LabelAttributes { get; set; }
        internal MarketSnapshot MarketSnapshot { get; set; }

        internal ResponseCacheProxy() {
            // This starting value is replaced straight away by InitCacheCycle, which draws a
            // random value between 120000 and 180000 from NumberUtils.RandomInt.
            this.CacheCycle = 120 * 1000;
            this.CacheDir = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "Market");
            InitCacheCycle();
        }

        internal void Localize() {
            LocalizeLabelAttributeList();
            LocalizeMarketSnapshot();
        }

        internal void Load() {
            LoadLabelAttributeList();
            LoadMarketSnapshot();
        }

        private void InitCacheCycle() {
            this.CacheCycle = NumberUtils.RandomInt(120000, 180000);
        }

        internal void LocalizeLabelAttributeList() {
            // Each localize method ensures the folder exists itself, so either can be called
            // alone.
            DirectoryBLL.CreateFolder(this.CacheDir, FileAttributes.Normal);

            string path = Path.Combine(CacheDir, LABEL_ATTRIBUTE_LIST_FILE);
            string content = SerializeJson<LabelAttributeList>.ConvertJson(this.LabelAttributes);
            FileIO.Write2FileNoBom(path, content, false);
        }

        private void LoadLabelAttributeList() {
            LabelAttributeList temp = SerializeJson<LabelAttributeList>.Instance(FileIO.ReadFromFile2(Path.Combine(CacheDir, LABEL_ATTRIBUTE_LIST_FILE), false));
            this.LabelAttributes = temp == null ? new LabelAttributeList() : temp;
        }

        internal void LocalizeMarketSnapshot() {
            DirectoryBLL.CreateFolder(CacheDir, FileAttributes.Normal);

            string path = Path.Combine(CacheDir, MARKET_SNAPSHOT_FILE);
            string content = SerializeJson<MarketSnapshot>.ConvertJson(MarketSnapshot);
            FileIO.Write2FileNoBom(path, content, false);
        }

        private void LoadMarketSnapshot() {
            MarketSnapshot temp = SerializeJson<MarketSnapshot>.Instance(FileIO.ReadFromFile2(Path.Combine(CacheDir, MARKET_SNAPSHOT_FILE), false));
            this.MarketSnapshot = temp == null ? new MarketSnapshot() : temp;
        }
    }
}
