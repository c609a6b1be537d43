/*
 * Request to search a room's sign-in records for one fan, registered under code 100003. The fan
 * property is the lower-case fans, unlike Fans on the factor classes, and SignInSearchResponse
 * returns a single SignInScoreManagement.
 */
using System;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 签到搜索请求
    /// </summary>
    public class SignInSearchRequest : RequestMessageImp
    {
        #region 指令类型

        public string Type
        {
            get { return "SignInSearchRequest"; }
        }
        #endregion

        /// <summary>
        /// 唯一房间
        /// </summary>
        public UniqueRoom UniqueRoom { get; set; }

        /// <summary>
        /// 搜索粉丝的信息
        /// </summary>
        public Fans fans { get; set; }
    }
}
