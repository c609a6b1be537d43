/*
 * Answers heartbeat requests arriving over IPC by passing the client and message to
 * IPCBLL.ResponseSignInHeartbeat once the account centre singleton exists.
 */
namespace Calabash.AccountCentre.IPC
{
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;
    
    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的OnHeartbeat消息
    /// </summary>
    [InjectAttribute]
    internal class IPCHeartbeatProxy : IEventHandler<RequestMessageEvent<Business.Score.Request.Heartbeat>>
    {
        /// <summary>
        /// 心跳信息处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<Business.Score.Request.Heartbeat> message)
        {
            // A missing centre, client or message drops the heartbeat without a reply.
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }
            IPCBLL.ResponseSignInHeartbeat(message.Client, message.Message);
        }
    }
}
