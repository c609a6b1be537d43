/*
 * Request for a room's sign-in history that carries only the room; registered under code 100001,
 * with SignInHistoryResponse as the reply type that holds a SignInHistoryList.
 */
using System;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 签到排行榜请求
    /// </summary>
    public class SignInHistoryRequest : RequestMessageImp
    {
        #region 指令类型

        public string Type
        {
            get { return "SignInHistoryRequest"; }
        } 


        #endregion

        /// <summary>
        /// 唯一房间
        /// </summary>
        public UniqueRoom UniqueRoom { get; set; }
    }
}
