/*
 * Describes one uploaded resource: who and where it came from, a second-valued timestamp, the
 * token returned for it with its deadline and expiry flag, and a failure count. SetResourceID
 * derives the identifier from the descriptive fields and stores it, so it is meant to run after
 * those fields are set. ResourceID reads or overwrites the same stored value.
 */
using CalabashTools;
using System;

namespace Calabash.Business.DataUpload.Model
{
    /// <summary>
    /// 标识符的类
    /// </summary>
    public class ResourceCacheModel
    {
        /// <summary>
        /// 主播名
        /// </summary>
        public string AnchorName { get; set; }

        /// <summary>
        /// 主播ID
        /// </summary>
        public string AnchorID { get; set; }

        /// <summary>
        /// 平台ID
        /// </summary>
        public string PlatformID { get; set; }

        /// <summary>
        /// 房间名
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// 记录传入的时间
        /// </summary>
        public int SecondStamp { get; set; }

        /// <summary>
        /// 资源标识符
        /// </summary>
        private string _resourceID { get; set; }

        /// <summary>
        /// 资源标识符
        /// </summary>
        public string ResourceID
        {
            get
            {
                return _resourceID;
            }
            set
            {
                _resourceID = value;
            }
        }

        /// <summary>
        /// 传回的Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 记录Token的过期时间
        /// </summary>
        public int TokenDeadline { get; set; }

        /// <summary>
        /// 记录Token是否过期
        /// </summary>
        public bool TokenOutOfDate { get; set; }

        /// <summary>
        /// 纪录传输数据时的错误次数
        /// </summary>
        public int FailTimes { get; set; }

        public string SetResourceID()
        {
            // Empty or null fields are dropped together with their separator, while SecondStamp
            // always appears. AnchorName "a", AnchorID null, PlatformID "p", RoomName "r" and
            // SecondStamp 5 give "a|p|r|5". An empty AnchorName with AnchorID "x" makes the string
            // start with "|x".
            string anchorName = string.IsNullOrEmpty(AnchorName) ? "" : string.Format("{0}", AnchorName);
            string anchorID = string.IsNullOrEmpty(AnchorID) ? "" : string.Format("|{0}", AnchorID);
            string platformID = string.IsNullOrEmpty(PlatformID) ? "" : string.Format("|{0}", PlatformID);
            string roomName = string.IsNullOrEmpty(RoomName) ? "" : string.Format("|{0}", RoomName);
            string secondStamp = string.Format("|{0}", SecondStamp);

            // The joined string goes through MD5.MD5String and is lowercased before being kept in
            // the backing field and returned.
            _resourceID = MD5.MD5String(string.Format("{0}{1}{2}{3}{4}", anchorName, anchorID, platformID, roomName, secondStamp)).ToLower();

            return _resourceID;
        }
    }
}
