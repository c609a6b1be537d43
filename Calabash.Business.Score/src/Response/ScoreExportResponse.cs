/*
 * Reply to ScoreExportRequest under code 202003, giving the export path and a CanExport flag.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 导出积分返回
    /// </summary>
    public class ScoreExportResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "ScoreExportResponse"; }
        }
        #endregion
        public string Path { get; set; }
        public bool CanExport { get; set; }
    }
}
