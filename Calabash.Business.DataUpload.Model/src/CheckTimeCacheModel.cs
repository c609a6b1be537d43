/*
 * Holds a list of check-time cache entries, each naming an anchor, platform and room with two
 * second-valued times. The constructor starts the list empty, and AddCheckTimeElement appends
 * entries one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.DataUpload.Model
{
    /// <summary>
    /// 数据检查缓存类
    /// </summary>
    public class CheckTimeCacheModel
    {
        public IList<CheckTimeChacheElement> CheckTimeCacheList { get; set; }

        public CheckTimeCacheModel()
        {
            if (CheckTimeCacheList == null)
            {
                CheckTimeCacheList = new List<CheckTimeChacheElement>();
            }
        }

        public void AddCheckTimeElement(CheckTimeChacheElement checkElement)
        {

            // Null entries and entries already in the list are skipped. The nested class keeps
            // default equality, so Contains matches only the same instance, and two distinct
            // entries with equal fields are both kept.
            if (checkElement == null || CheckTimeCacheList == null || CheckTimeCacheList.Contains(checkElement))
            {
                return;
            }

            CheckTimeCacheList.Add(checkElement);
        }

        #region 内部类 CheckTimeChacheElement

        /// <summary>
        /// 数据检查内部类
        /// </summary>
        public class CheckTimeChacheElement
        {
            public string AnchorName { get; set; }

            public string AnchorId { get; set; }

            public string PlatformId { get; set; }

            public string RoomName { get; set; }

            /// <summary>
            /// 服务器时间(秒)
            /// </summary>
            public int CheckTime { get; set; }

            /// <summary>
            /// 更新缓存的时间(秒)
            /// </summary>
            public int UpdateTime { get; set; }

        }
        #endregion
    }
}
