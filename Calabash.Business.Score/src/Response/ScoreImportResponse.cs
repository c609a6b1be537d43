/*
 * Reply to ScoreImportRequest under code 202002, reporting conflict, confirm, success and
 * second-step flags, plus a backup time as a string.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 导入积分返回
    /// </summary>
    public class ScoreImportResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "ScoreImportResponse"; }
        }
        #endregion
        public bool IsConflict { get; set; }
        public bool IsConfirmImport { get; set; }
        public bool IsSuccess { get; set; }
        public string backupTime { get; set; }

        public bool IsSecond { get; set; }
    }
}
