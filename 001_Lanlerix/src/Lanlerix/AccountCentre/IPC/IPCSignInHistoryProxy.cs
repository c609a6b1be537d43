namespace Lanlerix.AccountCentre.IPC
{
    using Lanlerix.Business.Score.Request;
    using Lanlerix.Common;
    using Lanlerix.Transport.Interface;
    using Lanlerix.AccountCentre.BLL;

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
            
        }
    }
}
