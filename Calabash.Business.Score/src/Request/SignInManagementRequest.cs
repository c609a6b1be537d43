/*
 * Request for a room's sign-in score management data with an integer index. Its Type string is
 * SignInScoreManagement, as in RequestConfig, and its code is 100002.
 */
using System;
using Calabash.Tools.Model.Protocol;
namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 签到管理请求
    /// </summary>
    public class SignInManagementRequest : RequestMessageImp
    {
        #region 指令类型

        public string Type
        {
            get { return "SignInScoreManagement"; }
        }

        #endregion

        /// <summary>
        /// 唯一房间
        /// </summary>
        public UniqueRoom UniqueRoom { get; set; }

        public int index { get; set; }
    }
}
