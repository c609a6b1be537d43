/*
 * Request to import scores for a room from a file path, naming a user and carrying two
 * confirmation flags; registered under code 102002 and answered by ScoreImportResponse.
 */
using System;
using Calabash.Tools.Model.Protocol;
namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 导入积分请求
    /// </summary>
    public class ScoreImportRequest : RequestMessageImp
    {
        #region 指令类型

        public string Type
        {
            get { return "ScoreImportRequest"; }
        } 


        #endregion

        /// <summary>
        /// 唯一房间
        /// </summary>
        public UniqueRoom UniqueRoom { get; set; }

        public string UserId { get; set; }

        public string Path { get; set; }

        public bool IsConfirm { get; set; }
        public bool IsSecondConfirm { get; set; }
    }
}
