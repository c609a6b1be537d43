/*
 * Answers sign-in search requests over IPC. A request with a missing account centre, client or
 * message is dropped with no reply. Otherwise IPCBLL.ResponseSignInSearch builds the answer from
 * the score centre and sends it to the requesting client.
 */
using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Command;
using Calabash.Business.Score.Request;
using Calabash.Common;
using Calabash.Transport.Interface;

namespace Calabash.AccountCentre.IPC
{
    [Inject]
    class IPCSignInSearchProxy : IEventHandler<RequestMessageEvent<SignInSearchRequest>>
    {
        #region Method-公共

        #region Constructor-构造方法
        public IPCSignInSearchProxy()
        {
        }
        #endregion

        #region Interface-接口实现部分

        #region  IEventHandler接口实现
        void IEventHandler<RequestMessageEvent<SignInSearchRequest>>.Handler(RequestMessageEvent<SignInSearchRequest> message)
        {
            // Any of these nulls ends the handler with no response to the caller.
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }

            IPCBLL.ResponseSignInSearch(AccountCentrer.Instance().ScoreCentre,  message.Client, message.Message);
        }

        #endregion
        #endregion
        #endregion
    }
}
