using System.Collections.Generic;

namespace DanmuPro.Model
{
    #region 欢迎类
    /// <summary>
    /// 欢迎类
    /// </summary>
    public class ObsJoin : ObsMessage
    {
        /// <summary>
        /// 发布人名称
        /// </summary>
        public string user_name
        {
            // Welcome messages carry the same user, icon and rank fields as follow and sign-in
            // messages, plus vehicle and action.
            set;
            get;
        }

        /// <summary>
        /// 发布人头像URL
        /// </summary>
        public string icon
        {
            set;
            get;
        }

        /// <summary>
        /// 头像下标
        /// </summary>
        public ObsIcon role
        {
            set;
            get;
        }

        /// <summary>
        /// 视频弹出连接
        /// </summary>
        public string vehicle
        {
            set;
            get;
        }

        /// <summary>
        /// 播报方式
        /// </summary>
        public string action
        {
            set;
            get;
        }

        /// <summary>
        /// 用户等级
        /// </summary>
        public ObsIcon level
        {
            set;
            get;
        }

        /// <summary>
        /// 房间等级
        /// </summary>
        public ObsIcon rankroom
        {
            set;
            get;
        }

        /// <summary>
        /// 航海等级
        /// </summary>
        public ObsIcon ranklord
        {
            set;
            get;
        }

        /// <summary>
        /// VIP等级
        /// </summary>
        public ObsIcon vip
        {
            set;
            get;
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string time
        {
            set;
            get;
        }
    }
    #endregion

    #region 关注类
    /// <summary>
    /// 关注类
    /// </summary>
    public class ObsFollow : ObsMessage
    {
        /// <summary>
        /// 发布人名称
        /// </summary>
        public string user_name
        {
            set;
            get;
        }

        /// <summary>
        /// 发布人头像URL
        /// </summary>
        public string icon
        {
            set;
            get;
        }

        /// <summary>
        /// 头像下标
        /// </summary>
        public ObsIcon role
        {
            set;
            get;
        }

        /// <summary>
        /// 用户等级
        /// </summary>
        public ObsIcon level
        {
            set;
            get;
        }

        /// <summary>
        /// 房间等级
        /// </summary>
        public ObsIcon rankroom
        {
            set;
            get;
        }

        /// <summary>
        /// 航海等级
        /// </summary>
        public ObsIcon ranklord
        {
            set;
            get;
        }

        /// <summary>
        /// VIP等级
        /// </summary>
        public ObsIcon vip
        {
            set;
            get;
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string time
        {
            set;
            get;
        }
    }
    #endregion

    #region 通知类
    /// <summary>
    /// 通知类
    /// </summary>
    public class ObsNotice : ObsMessage
    {
        /// <summary>
        /// 弹幕内容
        /// </summary>
        public string content
        {
            // A notice carries no user fields, only text with its own time and type.
            set;
            get;
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string notice_time
        {
            set;
            get;
        }

        /// <summary>
        /// 发布类型
        /// </summary>
        public string notice_type
        {
            set;
            get;
        }
    }
    #endregion

    #region 签到类
    /// <summary>
    /// 签到类
    /// </summary>
    public class ObsSignIn : ObsMessage
    {
        /// <summary>
        /// 发布人名称
        /// </summary>
        public string user_name
        {
            set;
            get;
        }

        /// <summary>
        /// 签到内容
        /// </summary>
        public string content
        {
            set;
            get;
        }

        /// <summary>
        /// 发布人头像URL
        /// </summary>
        public string icon
        {
            set;
            get;
        }

        /// <summary>
        /// 头像下标
        /// </summary>
        public ObsIcon role
        {
            set;
            get;
        }

        /// <summary>
        /// 用户等级
        /// </summary>
        public ObsIcon level
        {
            set;
            get;
        }

        /// <summary>
        /// 房间等级
        /// </summary>
        public ObsIcon rankroom
        {
            set;
            get;
        }

        /// <summary>
        /// 航海等级
        /// </summary>
        public ObsIcon ranklord
        {
            set;
            get;
        }

        /// <summary>
        /// VIP等级
        /// </summary>
        public ObsIcon vip
        {
            set;
            get;
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public string time
        {
            set;
            get;
        }

        /// <summary>
        /// 是否为签到触发
        /// </summary>
        public bool isQuery
        {
            // Only sign-in messages carry this flag.
            set;
            get;
        }
    }
    #endregion

    #region 弹幕的JSON列表
    /// <summary>
    /// 表示弹幕的JSON列表
    /// </summary>
    public class ObsJsonList
    {
        /// <summary>
        /// count is a plain field set independently of list, so nothing here keeps it equal to
        /// list.Count.
        /// </summary>
        public int count = 0;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add without a null check.
        /// </summary>
        public List<string> list = new List<string>();

    }
    #endregion

    #region 直播间信息
    /// <summary>
    /// 直播间信息
    /// </summary>
    public class ObsInfoRoom
    {
        /// <summary>
        /// 观众人数
        /// </summary>
        public string audi_num
        {
            // Room stats are kept as strings, so any number formatting is done before assignment.
            get;
            set;
        }

        /// <summary>
        /// 关注人数
        /// </summary>
        public string follow_num
        {
            get;
            set;
        }

        /// <summary>
        /// 直播收益
        /// </summary>
        public string gift_score
        {
            get;
            set;
        }

        /// <summary>
        /// 舰长人数
        /// </summary>
        public string guard_num
        {
            get;
            set;
        }

        /// <summary>
        /// 提督人数
        /// </summary>
        public string lord_num
        {
            get;
            set;
        }

        /// <summary>
        /// 粉丝团人数
        /// </summary>
        public string fans_num
        {
            get;
            set;
        }
    }
    #endregion

    #region OBS信息
    /// <summary>
    /// OBS信息
    /// </summary>
    public class ObsInfoOBS
    {
        /// <summary>
        /// OBS掉帧数
        /// </summary>
        public string frame_loss
        {
            // Streaming-software stats are strings as well, and no unit or range is enforced here.
            get;
            set;
        }

        /// <summary>
        /// OBS帧率
        /// </summary>
        public string fps
        {
            get;
            set;
        }

        /// <summary>
        /// OBS推流码率
        /// </summary>
        public string bitrate
        {
            get;
            set;
        }
    }
    #endregion

    #region PC信息
    /// <summary>
    /// PC信息
    /// </summary>
    public class ObsInfoPC
    {
        /// <summary>
        /// PC CPU使用率
        /// </summary>
        public string cpurate
        {
            // Usage rates are stored as preformatted text; nothing here limits them to any range.
            get;
            set;
        }

        /// <summary>
        /// PC 内存使用率
        /// </summary>
        public string memoryrate
        {
            get;
            set;
        }
    }
    #endregion

    #region 直播统计信息
    /// <summary>
    /// 直播统计信息
    /// </summary>
    public class ObsInfoValvozo
    {
        /// <summary>
        /// 直播开始时间
        /// </summary>
        public string startime
        {
            // Times and counts are strings, so they go to the overlay exactly as they were
            // formatted.
            get;
            set;
        }

        /// <summary>
        /// 直播已进行到时间
        /// </summary>
        public string time_now
        {
            get;
            set;
        }

        /// <summary>
        /// 收到弹幕数
        /// </summary>
        public string dm_num
        {
            get;
            set;
        }

        /// <summary>
        /// 收到礼物数
        /// </summary>
        public string gift_num
        {
            get;
            set;
        }

        /// <summary>
        /// 新增关注数
        /// </summary>
        public string new_follow
        {
            get;
            set;
        }

        /// <summary>
        /// 发言人数
        /// </summary>
        public string speaker_num
        {
            get;
            set;
        }

        /// <summary>
        /// 贡献榜
        /// </summary>
        public string top
        {
            get;
            set;
        }
    }
    #endregion
}
