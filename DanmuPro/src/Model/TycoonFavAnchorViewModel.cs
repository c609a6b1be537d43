/*
 * View data for followed anchors: a dictionary from a style to a set of entries holding a name and
 * an icon url, plus a list of styles. FavAnchor doesn't override Equals, so the sets compare
 * entries by reference.
 */
using System.Collections.Generic;

namespace DanmuPro.Model
{
   public class TycoonFavAnchorViewModel
    {
        public Dictionary<string, ISet<FavAnchor>> FavAnchorStylesDic { get; set; }
        public List<string> FavAnchorStylesList { get; set; }
       
        public  class FavAnchor
        {
            /// <summary>
            /// 游戏名称、网站名称或者手机游戏类型
            /// </summary>
            public string Anchor { get; set; }
            /// <summary>
            /// 游戏icon
            /// </summary>
            public string SourceUrl { get; set; }
        }
     }
}
