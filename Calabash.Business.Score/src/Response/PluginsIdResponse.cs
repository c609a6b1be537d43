/*
 * Response registered under code 200009 that adds only a boolean IsRepeat to the base response
 * fields.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 插件ID返回
    /// </summary>
    public class PluginsIdResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "PluginsIdResponse"; }
        }
        #endregion
        public bool IsRepeat { get; set; }
    }
}
