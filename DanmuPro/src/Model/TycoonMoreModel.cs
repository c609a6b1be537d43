/*
 * Response for a longer tycoon list: a last-modify stamp, and data with a total count, a login
 * flag and a list of entries. Each entry pairs a base profile with favourite style strings and int
 * active times.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class TycoonMoreModel:JsonSerialize
    {
        public long LastModify { get; set; }
        public TycoonMoreDataModel Data { get; set; }
    }
    public class TycoonMoreDataModel : JsonSerialize 
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int TotalCount { get; set; }
        public bool IsLogin { get; set; }
        public List<TycoonMoreListModel> AudienceAndVulgarTycoonListList { get; set; }
    }
    public class TycoonMoreListModel : JsonSerialize
    {
        public TycoonBaseModel Base { get; set; }
        /// <summary>
        /// 喜欢品类
        /// </summary>
        public List<string> FavStyle { get; set; }
        /// <summary>
        /// 活跃时间列表
        /// </summary>
        public List<int> ActiveTimes { get; set; }
    }
}
