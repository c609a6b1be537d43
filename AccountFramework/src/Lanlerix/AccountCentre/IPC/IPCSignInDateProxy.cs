/*
 * Handles sign-in date requests from IPC by checking that the score centre knows an anchor for the
 * requested room and replying OK if it does.
 */
namespace Calabash.AccountCentre.IPC
{
    using System;
    using Calabash.Business.Score.Command.Args;
    using Calabash.Business.Score.Model;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;
    
    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的上次签到时间戳消息
    /// </summary>
     [InjectAttribute]
    internal class IPCSignInDateProxy : IEventHandler<RequestMessageEvent<SignInDateFactor>>
    {
        /// <summary>
        /// 签到查询处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<SignInDateFactor> message)
        {
            // A null client or message ends the request without a reply.
            if (message.Client == null || message.Message == null)
            {
                return;
            }
            ResetLastSignInStamp(message.Client, message.Message);
        }

        /// <summary>
        /// 签到查询处理
        /// </summary>
        /// <param name="client">通信组件实例（发送数据）</param>
        /// <param name="factor">请求组件实例（获取具体内容）</param>
        private void ResetLastSignInStamp(IClient client, SignInDateFactor factor)
        {
            if (AccountCentrer.Instance() == null)
            {
                return;
            }
            try
            {
                // When no anchor matches the room the method returns silently, so the client hears
                // back only on success or on an exception.
                Anchor anchor = AccountCentrer.Instance().ScoreCentre.FindAnchor(factor.UniqueRoom);
                if (anchor == null)
                {
                    return;
                }                
                IPCBLL.ResponseSignInDateOK(client, factor);
            }
            catch (Exception e)
            {
                // Exceptions, such as from a null ScoreCentre, are reported to the client with
                // their message.
                IPCBLL.ResponseSignInDateError(client, factor, e.Message);
            }
        }
    }
}
