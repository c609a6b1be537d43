using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    /// <summary>
    /// Detail payload, adding followed streamers and active periods to the base statistics.
    /// </summary>
    public class TycoonDetailModel : JsonSerialize
    {
        public long LastModify { get; set; }
        public TycoonDetailDataModel Data { get; set; }
    }
    public class TycoonDetailDataModel : JsonSerialize
    {
        public TycoonBaseModel Base { get; set; }
       /// <summary>
       /// 主播关注列表
       /// </summary>
        public List<TycoonFavAnchorModel> FavAnchors { get; set; }
        /// <summary>
        /// 活跃时间列表
        /// </summary>
        public List<int> ActiveTimes { get; set; }
    }
    /// <summary>
    /// 主播关注列表
    /// </summary>
    public class TycoonFavAnchorModel : JsonSerialize
    {
        /// <summary>
        /// 主播房间号
        /// </summary>
        public string RoomId { get; set; }
        /// <summary>
        /// 跳转地址
        /// </summary>
        public string SourceLink { get; set; }
        /// <summary>
        /// 主播昵称
        /// </summary>
        public string Emcee { get; set; }
        /// <summary>
        /// 直接平台名称
        /// </summary>
        public string SourcegName { get; set; }
        /// <summary>
        ///头像
        /// </summary>
        public string Avatar { get; set; }
        /// <summary>
        /// 关注数量
        /// </summary>
        public long FollowNumber { get; set; }
    }
}
