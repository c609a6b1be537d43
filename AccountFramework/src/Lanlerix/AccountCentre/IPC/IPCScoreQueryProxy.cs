/*
 * Runs a score query for an IPC client by wrapping the factor in a QueryCommand on the score
 * centre and submitting it through the Middleman. It replies OK, or replies with the exception
 * message when any step throws.
 */
namespace Calabash.AccountCentre.IPC
{
    using System;
    using Calabash.Business.Score.Command;
    using Calabash.Business.Score.Command.Args;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;

    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的查询签到消息
    /// </summary>
    [InjectAttribute]
    internal class IPCScoreQueryProxy : IEventHandler<RequestMessageEvent<ScoreQueryFactor>>
    {
        /// <summary>
        /// 签到查询处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<ScoreQueryFactor> message)
        {
            Query(message.Client, message.Message);
        }

        /// <summary>
        /// 签到查询处理
        /// </summary>
        /// <param name="client">通信组件实例（发送数据）</param>
        /// <param name="factor">请求组件实例（获取具体内容）</param>
        private void Query(IClient client, ScoreQueryFactor factor)
        {
            // Without a centre, client or factor the request is dropped with no reply.
            if (AccountCentrer.Instance() == null || client == null || factor == null)
            {
                return;
            }
            try
            {
                QueryCommand command = new QueryCommand(AccountCentrer.Instance().ScoreCentre).
                    Factor(factor);
                AccountCentrer.Instance().Middleman.AddCommand(command);
                // The OK reply is sent once SubmitCommands returns without throwing; any exception
                // from building, queuing or submitting becomes an error reply instead.
                AccountCentrer.Instance().Middleman.SubmitCommands();
                IPCBLL.ResponseScoreQueryOK(client,factor);
            }
            catch (Exception e)
            {
                IPCBLL.ResponseScoreQueryError(client, factor, e.Message);
            }
        }
    }
}
