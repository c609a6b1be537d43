/*
 * Answers sign-in history requests by passing the score centre, client and request to
 * IPCBLL.ResponseSignInTodayHistory.
 */
namespace Calabash.AccountCentre.IPC
{
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;

    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的SignInHistoryRequest消息
    /// </summary>
     [InjectAttribute]
    internal class IPCSignInHistoryProxy : IEventHandler<RequestMessageEvent<SignInHistoryRequest>>
    {
        /// <summary>
        /// 历史账号记录处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<SignInHistoryRequest> message)
        {
            // Nothing is sent when the centre, client or message is missing.
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }
            IPCBLL.ResponseSignInTodayHistory(AccountCentrer.Instance().ScoreCentre, message.Client, message.Message);
        }
    }
}
