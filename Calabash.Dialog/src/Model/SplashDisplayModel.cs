/*
 * Describes a set of splash images to show. Each cell carries an image name, a width and height,
 * an int deadline, a downloaded flag and a progress bar colour, and the model adds a version and a
 * cache timestamp.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public class SplashDisplayModel
    {

        public class DisplayCell
        {
            /// <summary>
            /// 图片name
            /// </summary>
            public string Image { get; set; }
            /// <summary>
            /// 图片宽度
            /// </summary>
            public double Width { get; set; }
            /// <summary>
            /// 图片高度
            /// </summary>
            public double Height { get; set; }
            /// <summary>
            /// 图片截至时间
            /// </summary>
            public int Deadline { get; set; }
            /// <summary>
            /// 图片是否下载
            /// </summary>
            public bool Downloaded { get; set; }
            /// <summary>
            /// 进度条颜色
            /// </summary>
            public string ProgressbarBG { get; set; }
        }

        public SplashDisplayModel()
        {
            // List is always null when the constructor starts, so every instance gets its own
            // empty set. The setter is private, so outside code can only change the set's
            // contents.
            if (List == null)
            {
                // DisplayCell doesn't override Equals, so the set compares by reference and two
                // cells with equal fields are still two entries.
                List = new HashSet<DisplayCell>();
            }
        }
        public int Version
        {
            get;
            set;
        }

        /// <summary>
        /// 获取下载地址列表
        /// </summary>
        public ISet<DisplayCell> List { get; private set; }

        /// <summary>
        /// 缓存时间
        /// </summary>
        public int Timestamp { get; set; }
    }
}
