using Calabash.Tools.Model.Serialize;

namespace DanmuPro.Model
{
    /// <summary>
    /// Running totals for messages, users and gift value.
    /// </summary>
    class DanmuTotalInfo
    {
        internal DanmuTotalInfo()
        {
        }

        /// <summary>
		/// 消息合计
		/// </summary>
        internal long ChatMessageTotal { get; set; }

        /// <summary>
        ///  用户合计
        /// </summary>
        public long UserTotal { get; set; }

        /// <summary>
        /// 礼物合计
        /// </summary>
        public decimal GiftScoreTotal { get; set; }
    }
}
