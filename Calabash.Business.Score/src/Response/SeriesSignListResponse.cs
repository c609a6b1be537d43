/*
 * Reply to SeriesSignListFactor under code 200007, with only the base response fields.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 连续签到列表返回
    /// </summary>
    public class SeriesSignListResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "SeriesSignListResponse"; }
        }
        #endregion
    }
}
