/*
 * Answers sign-in management requests that arrive over IPC. A request is dropped with no reply
 * when the account centre, the client or the message is missing. Otherwise
 * IPCBLL.ResponseSignInScoreManage builds the reply from the score centre and sends it to the
 * client.
 */
using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Request;
using Calabash.Common;
using Calabash.Transport.Interface;

namespace Calabash.AccountCentre.IPC
{
    [Inject]
    class IPCSignInManagementProxy : IEventHandler<RequestMessageEvent<SignInManagementRequest>>
    {
        #region Method-公共

        #region Constructor-构造方法
        public IPCSignInManagementProxy()
        {
        }
        #endregion

        #region Interface-接口实现部分

        #region  IEventHandler接口实现
        void IEventHandler<RequestMessageEvent<SignInManagementRequest>>.Handler(RequestMessageEvent<SignInManagementRequest> message)
        {
            // These nulls end the handler silently, so the caller gets no response at all.
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }

            IPCBLL.ResponseSignInScoreManage(AccountCentrer.Instance().ScoreCentre, message.Client, message.Message);
        }

        #endregion
        #endregion
        #endregion
    }
}
