/*
 * Imports a list of sign-ins sent over IPC by turning each SignInFactor into a SignInCommand on
 * the score centre and submitting it through the Middleman, one at a time.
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
    /// 处理IPC数据传输过来的签到数据消息
    /// </summary>
    [InjectAttribute]
    internal class IPCSignInImportProxy : IEventHandler<RequestMessageEvent<SignInImportFactor>>
    {
        /// <summary>
        /// 签到数据导入处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<SignInImportFactor> message)
        {
            ImportSignIn(message.Client, message.Message);
        }

        /// <summary>
        /// 签到数据导入处理
        /// </summary>
        /// <param name="client">通信组件实例（发送数据）</param>
        /// <param name="importFactor">请求组件实例（获取具体内容）</param>
        private void ImportSignIn(IClient client, SignInImportFactor importFactor)
        {            
            // A missing centre, client, factor or list drops the whole import with no reply; an
            // empty list sends no reply either.
            if (AccountCentrer.Instance() == null || client == null || importFactor == null || importFactor.SignInFactorList == null)
            {
                return;
            }            
            // Each factor is submitted separately and gets its own OK or error reply, so one
            // failing factor does not stop the ones after it. Example: three factors where the
            // second throws produce OK, error, OK.
            for (int i = 0; i < importFactor.SignInFactorList.Count; i++)
            {
                SignInFactor factor = importFactor.SignInFactorList[i];
                try
                {
                    SignInCommand command = new SignInCommand(AccountCentrer.Instance().ScoreCentre).
                        Factor(factor);
                    AccountCentrer.Instance().Middleman.AddCommand(command);
                    AccountCentrer.Instance().Middleman.SubmitCommands();
                    IPCBLL.ResonseSignInOKDetail(client, factor, AccountCentrer.Instance().ScoreCentre);
                }
                catch (Exception e)
                {
                    IPCBLL.ResponseSignInError(client, factor, e.Message);
                }
            }            
        }
    }
}
