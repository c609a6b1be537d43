/*
 * Exposes one public delegate; StartSendJsonData invokes it when set and does nothing when no
 * handler is assigned.
 */
using CalabashTools;

namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 发送Json数据触发器被动型
    /// </summary>
    public class SendDataTrigger
    {
        public delegate void SendJsonDataTrigger();
        public SendJsonDataTrigger SendJsonDataTriggerHandler;
        public void StartSendJsonData()
        {
            if (this.SendJsonDataTriggerHandler != null)
                this.SendJsonDataTriggerHandler();
        }
    }
}
