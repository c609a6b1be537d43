/*
 * Request to export a room's scores that carries only the room; registered under code 102003 and
 * answered by ScoreExportResponse with a path and a CanExport flag.
 */
using System;
using Calabash.Tools.Model.Protocol;
namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 导出积分请求
    /// </summary>
    public class ScoreExportRequest : RequestMessageImp
    {
        #region 指令类型

        public string Type
        {
            get { return "ScoreExportRequest"; }
        } 


        #endregion

        /// <summary>
        /// 唯一房间
        /// </summary>
        public UniqueRoom UniqueRoom { get; set; }
    }
}
