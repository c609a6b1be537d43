/*
 * Cached profile for one user. TycoonBaseModel holds an id, a name, the current and last level,
 * and message counts (long) with gift values (double) for yesterday, seven days, thirty days and
 * all time. TycoonCacheModel adds a last-modify stamp, favourite styles, followed anchors and int
 * active times.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class TycoonBaseModel : JsonSerialize
    {
        public string FromId { get; set; }
        public string FromName { get; set; }
        public int Level { get; set; }//等级倒序
        public int LastLevel { get; set; }
        public long YesterdayMsgNum { get; set; }
        public double YesterdayGiftValue { get; set; }
        public long SevenMsgNum { get; set; }
        public double SevenGiftValue { get; set; }
        public long ThirtyMsgNum { get; set; }
        public double ThirtyGiftValue { get; set; }
        public long AllTimeMsgNum { get; set; }
        public double AllTimeGiftValue { get; set; }
    }
    public class TycoonCacheModel: JsonSerialize
    {
        public long LastModify { get; set; }
        public TycoonBaseModel Base { get; set; }
        /// <summary>
        /// 喜欢品类
        /// </summary>
        public List<string> FavStyle { get; set; }
        public List<TycoonFavAnchorModel> FavAnchors { get; set; }
        public List<int> ActiveTimes { get; set; }
    }
}
