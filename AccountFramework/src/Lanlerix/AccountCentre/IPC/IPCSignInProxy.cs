/*
 * Handles sign-in requests received over IPC. Each SignInFactor becomes a SignInCommand on the
 * score centre. The command goes through the Middleman queue and is submitted right away. If the
 * submit completes, the client gets a detailed OK reply, and if anything throws, it gets an error
 * reply carrying the exception message.
 */
using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Command;
using Calabash.Business.Score.Command.Args;
using Calabash.Common;
using Calabash.Transport.Interface;
using System;

namespace Calabash.AccountCentre.IPC
{
    /// <summary>
    /// 签到数据同步
    /// </summary>
    [Inject]
    class IPCSignInProxy : IEventHandler<RequestMessageEvent<SignInFactor>>
    {
        #region Method-公共

        #region Constructor-构造方法
        public IPCSignInProxy()
        {
        }
        #endregion

        #region Interface-接口实现部分

        #region  IEventHandler接口实现
        void IEventHandler<RequestMessageEvent<SignInFactor>>.Handler(RequestMessageEvent<SignInFactor> message)
        {
            SignIn(message.Client, message.Message);
        }
        #endregion
        #endregion
        #endregion

        #region Method-私有

        /// <summary>
        /// 签到
        /// </summary>
        /// <param name="factor"></param>
        private void SignIn(Transport.Interface.IClient client, SignInFactor factor)
        {
            // A missing centre, client or factor gets no reply of any kind.
            if (AccountCentrer.Instance() == null || client == null || factor == null)
            {
                return;
            }

            try
            {
                // The command is queued and then submitted, and the OK reply comes only after
                // SubmitCommands returns. A throw from any of these steps skips the OK and goes to
                // the error reply.
                SignInCommand command = new SignInCommand(AccountCentrer.Instance().ScoreCentre)
                    .Factor(factor);
                AccountCentrer.Instance()
                    .Middleman.AddCommand(command);
                AccountCentrer.Instance().Middleman.SubmitCommands();

                IPCBLL.ResonseSignInOKDetail(client, factor, AccountCentrer.Instance().ScoreCentre);
            }
            catch (Exception e)
            {
                IPCBLL.ResponseSignInError(client, factor, e.Message);
            }
        }
        #endregion
    }
}
