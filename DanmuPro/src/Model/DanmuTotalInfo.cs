/*
 * Holds three running totals: chat message count, user count and gift score.
 */
namespace DanmuPro.Model
{
    class DanmuTotalInfo
    {
        internal DanmuTotalInfo() { }

        internal long ChatMessageTotal { set; get; }

        public long UserTotal { get; set; }

        public decimal GiftScoreTotal { get; set; }
    }
}
