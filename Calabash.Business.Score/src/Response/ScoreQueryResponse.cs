/*
 * Reply to ScoreQueryFactor under code 202001, carrying one ScoreAccount from the Model namespace.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 查询积分返回
    /// </summary>
    public class ScoreQueryResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "ScoreQueryResponse"; }
        }
        #endregion
        public Calabash.Business.Score.Model.ScoreAccount ScoreAccount { get; set; }
    }
}
