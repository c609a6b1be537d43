/*
 * Card response: a last-modify stamp and a data payload of one base profile plus favourite style
 * strings, both serializable through JsonSerialize.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    /// <summary>
    /// 土豪卡片请求返回模型
    /// </summary>
    public class TycoonCardModel : JsonSerialize
    {
        public long LastModify { get; set; }
        public TycoonCardDataModel Data { get; set; }
    }
    public class TycoonCardDataModel : JsonSerialize
    {
        public TycoonBaseModel Base { get; set; }
        /// <summary>
        /// 喜欢品类
        /// </summary>
        public List<string> FavStyle { get; set; }
    }
}
