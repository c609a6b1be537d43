/*
 * Switches the score centre to a new user when a user-changed message arrives over IPC. The
 * current storage is saved first. Storage for the new anchor is then loaded with the new token,
 * and JSON sending starts again. If a date trigger exists, it is reset from the stored anchor's
 * last sign-in stamp. The reply is OK on success and an error carrying the exception message on
 * failure.
 */
using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Command.Args;
using Calabash.Common;
using Calabash.Tools.Model.Protocol;
using Calabash.Transport.Interface;

using System;

namespace Calabash.AccountCentre.IPC
{
    [Inject]
    class IPCUserChangedProxy : IEventHandler<RequestMessageEvent<UserChangedFactor>>
    {
        /// <summary>
        /// 用户数据请求处理类
        /// </summary>
        public IPCUserChangedProxy()
        {
        }

        void IEventHandler<RequestMessageEvent<UserChangedFactor>>.Handler(RequestMessageEvent<UserChangedFactor> message)
        {
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }

            try
            {
                // Saves the outgoing user's storage before it is replaced. Because this happens
                // first, it also runs for a message that has no room and gets no reply.
                AccountCentrer.Instance().ScoreCentre.SaveScoreStorage();

                UserChangedFactor factor = message.Message;
                UniqueRoom unique = factor.Anchor != null ? factor.Anchor.UniqueRoom : null;
                // With no anchor or room, the handler returns after the save and sends no reply.
                if (unique == null)
                {
                    return;
                }
                //1. 关联本地用户状态数据
                string scorePathSource = FileBLL.GetScoreFolder(unique);
                FileBLL.GetScoreFile(unique);
                // The loaded store replaces the old one. Token and sending are then applied to
                // this new store, so the order of these three lines matters.
                AccountCentrer.Instance().ScoreCentre.storage = FileBLL.GetScoreStorage(factor.Anchor);
                AccountCentrer.Instance().ScoreCentre.storage.Token = factor.Token;
                AccountCentrer.Instance().ScoreCentre.StartSendJsonData();

                if (AccountCentrer.Instance().ScoreCentre.dateTrigger != null)
                {
                    // The anchor is looked up in the newly assigned store; if it is missing, the
                    // method replies OK and returns, and the trigger keeps its old values.
                    Business.Score.Model.Anchor anchor = AccountCentrer.Instance().ScoreCentre.FindAnchor(factor.Anchor.UniqueRoom);
                    if (anchor == null)
                    {
                        IPCBLL.ResponseUserChangedOK(message.Client, message.Message);
                        return;
                    }

                    // The stamp is moved back by ZeroPointSeekSecond before it is converted. For
                    // example, stamp 86400 with a seek of 3600 converts 82800. IsFirstEnter and
                    // the seek value are then set on the same trigger.
                    AccountCentrer.Instance().ScoreCentre.dateTrigger.LastSignInDateTime = CalabashTools.DateTimeBLL.GetDateTimeByTimeStamp(anchor.LastSignInStamp - factor.ZeroPointSeekSecond);
                    AccountCentrer.Instance().ScoreCentre.dateTrigger.IsFirstEnter = true;
                    AccountCentrer.Instance().ScoreCentre.dateTrigger.ZeroPointSeekSecond = factor.ZeroPointSeekSecond;
                }
                // The one reply, sent once the new user's store is in place; a failure before it
                // gets the error reply instead.
                IPCBLL.ResponseUserChangedOK(message.Client, message.Message);

            }
            catch (Exception e)
            {
                // Any exception in the steps above, including the save or the load, is turned into
                // an error reply.
                IPCBLL.ResponseUserChangedError(message.Client, message.Message, e.Message);
            }
        }

        /// <summary>
        /// 重置帐户
        /// </summary>
        /// <param name="factor"></param>
        private void ResetAccount(Transport.Interface.IClient client, UserChangedFactor factor)
        {
            if (AccountCentrer.Instance() == null)
            {
                return;
            }
            try
            {
                Business.Score.Model.Anchor curr_anchor = AccountCentrer.Instance().ScoreCentre.storage.Anchor;
                if (curr_anchor == null)
                {
                    return;
                }
            }
            catch (Exception )
            {
            }
        }
    }
}
