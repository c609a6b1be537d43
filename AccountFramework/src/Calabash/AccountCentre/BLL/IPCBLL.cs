/*
 * Builds the reply messages for requests that arrive over the IPC link and sends each one back to
 * the requesting client. Every method copies BusinessId from the incoming factor or request so the
 * client can pair reply and request. It sets ResponseCode to OK or UNKOWN_ERR, adds a message and
 * a fresh second stamp from DateTimeBLL, and sends only when the client is not null. Some methods
 * first read data from a ScoreCentre (a cached account, today's sign-in cell, management data) and
 * attach it. Two of them, the sign-in detail and the score query, return without sending anything
 * when that lookup finds nothing.
 */
using Calabash.Business.Score.Command;
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;
using Calabash.Business.Score.Response.Model;
using Calabash.Protocol;
using Calabash.Transport.Interface;
using CalabashTools;
using System.Windows.Forms;

namespace Calabash.AccountCentre.BLL
{
    #region NetWork Response
    /// <summary>
    /// 网络响应处理
    /// </summary>
    class IPCBLL
    {
        /// <summary>
        /// Sends a sign-in success carrying the cached ScoreAccount for one room and fan pair.
        /// Unlike ResponseSignInOK it can end without any reply: missing inputs, a cache miss and a
        /// zero Consume all return early, so the client then gets no message at all.
        /// </summary>
        internal static void ResonseSignInOKDetail(IClient client, SignInFactor factor, ScoreCentre scoreCenter)
        {
            // UniqueRoom and Fans are checked here because GetCacheKey uses both on the next line.
            if (factor == null || factor.Anchor == null || factor.Anchor.UniqueRoom == null || factor.Fans == null)
                return;
            //kv查询
            long cacheKey = scoreCenter.GetCacheKey(factor.Anchor.UniqueRoom, factor.Fans);
            ScoreAccount account = scoreCenter.FindCacheValue(cacheKey);
            // An account whose Consume is 0 counts the same as no account, so nothing is sent.
            if (account == null || account.Consume == 0)
                return;


            SignInResponse response = new SignInResponse
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                ScoreAccount = account,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            // The reply is handed to Send through the RespMessage type; the score query, import
            // and export methods follow the same pattern.
            RespMessage respnseMsg = response;
            // The null check guards only the send, so the cache lookup above still runs when there
            // is no client.
            if (client != null)
                client.Send(respnseMsg);
        }
        /// <summary>
        /// 响应签到成功消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSignInOK(IClient client, SignInFactor factor)
        {
            // Plain success with no payload: only BusinessId links it to the request. factor must
            // not be null, because BusinessId is read without a check.
            SignInResponse responseMessage = new SignInResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应失败消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSignInError(IClient client, SignInFactor factor, string message = "Unkown Error.")
        {
            // Every failure goes out as UNKOWN_ERR, so the message text is the only thing that
            // tells causes apart; "Unkown Error." is used when the caller passes none.
            SignInResponse responseMessage = new SignInResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应签到成功消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSignInDateOK(IClient client, SignInDateFactor factor)
        {
            // Same shape as ResponseSignInOK, but it answers a SignInDateFactor with a
            // SignInDateResponse.
            SignInDateResponse responseMessage = new SignInDateResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应失败消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSignInDateError(IClient client, SignInDateFactor factor, string message = "Unkown Error.")
        {
            // Error counterpart of the date reply: the code is always UNKOWN_ERR and the caller's
            // message travels as the detail.
            SignInDateResponse responseMessage = new SignInDateResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应用户变更成功消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseUserChangedOK(IClient client, UserChangedFactor factor)
        {
            // The user-change success carries only status and BusinessId, with no user data.
            UserChangedResponse responseMessage = new UserChangedResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应失败消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseUserChangedError(IClient client, UserChangedFactor factor, string message = "Unkown Error.")
        {
            // The code is always UNKOWN_ERR for a failed user change; pass a message to say why.
            UserChangedResponse responseMessage = new UserChangedResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应连续签到成功消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSeriesSignListOK(IClient client, SeriesSignListFactor factor)
        {
            // The series list success carries only status fields; no list is attached here.
            SeriesSignListResponse responseMessage = new SeriesSignListResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 响应失败消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        internal static void ResponseSeriesSignListError(IClient client, SeriesSignListFactor factor, string message = "Unkown Error.")
        {
            // Error reply for the series list request, with the same fixed UNKOWN_ERR code.
            SeriesSignListResponse responseMessage = new SeriesSignListResponse()
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };
            if (client != null)
                client.Send(responseMessage);
        }
        /// <summary>
        /// 返回本地缓存中的当日历史记录
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        internal static void ResponseSignInTodayHistory(ScoreCentre scoreCentre, IClient client, SignInHistoryRequest request)
        {
            // With no ScoreCentre the method returns quietly and the client gets no reply.
            if (scoreCentre == null)
                return;
            // The cell is looked up by room only. Whatever comes back, including null, goes
            // unchanged to PeelSignInScoreAccountToday, which turns it into today's history list.
            ScoreCell scoreCell = scoreCentre.FindScoreCell(request.UniqueRoom);
            SignInHistoryList history = FrameworkBLL.PeelSignInScoreAccountToday(scoreCell);
            // The reply is always OK, whether the history list holds many entries or none.
            SignInHistoryResponse response = new SignInHistoryResponse()
            {
                BusinessId = request.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                HistoryList = history,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// 返回签到管理中缓存
        /// </summary>
        /// <param name="scoreCenter"></param>
        /// <param name="client"></param>
        /// <param name="request"></param>
        internal static void ResponseSignInScoreManage(ScoreCentre scoreCenter, IClient client, SignInManagementRequest request)
        {
            if (scoreCenter == null)
                return;
            // The room and the request's index are passed straight to GetDanmuProScore; this
            // method does no range check on index.
            SignInScoreManagement signInScoreManagement = scoreCenter.GetDanmuProScore(request.UniqueRoom, request.index);
            // The reply is always OK, so whatever GetDanmuProScore returned is what the client
            // receives.
            SignInManagementResponse response = new SignInManagementResponse
            {
                BusinessId = request.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SignInScoreManagement = signInScoreManagement,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// //返回签到管理
        /// </summary>
        /// <param name="scoreCenter"></param>
        /// <param name="client"></param>
        /// <param name="request"></param>
        internal static void ResponseSignInSearch(ScoreCentre scoreCenter, IClient client, SignInSearchRequest request)
        {
            if (scoreCenter == null)
                return;
            // The search uses the room together with the fan from the request, and the result is
            // sent as it is, with no check on what was found.
            SignInScoreManagement signManagement = scoreCenter.FindScoreManagementCell(request.UniqueRoom, request.fans);
            SignInSearchResponse response = new SignInSearchResponse
            {
                BusinessId = request.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                signInScoreManagementCell = signManagement,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// 签到心跳
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        internal static void ResponseSignInHeartbeat(IClient client, Heartbeat request)
        {
            // The heartbeat reads no state; it only echoes BusinessId with the current stamp, so
            // the client can tell the link is alive.
            SignInHeartbeatResponse response = new SignInHeartbeatResponse
            {
                BusinessId = request.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// 通知弹幕助手插件是否重复
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        internal static void ResponsePluginsId(bool isRepeat, IClient client, PluginsIdRequest request)
        {
            // The caller decides isRepeat. The code stays OK even when the plugin is a repeat,
            // because a repeat is reported as data, not as an error.
            PluginsIdResponse response = new PluginsIdResponse
            {
                BusinessId = request.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                IsRepeat = isRepeat,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// 积分查询成功消息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="queryFactor"></param>
        internal static void ResponseScoreQueryOK(IClient client, ScoreQueryFactor queryFactor)
        {
            // The ScoreCentre comes from the AccountCentrer singleton on each call rather than
            // from a parameter.
            var scoreCenter = AccountCentrer.Instance().ScoreCentre;
            // Missing input returns without a reply; ResponseScoreQueryError is the way to tell
            // the client that a query failed.
            if (queryFactor == null || queryFactor.Fans == null || scoreCenter == null)
                return;
            //kv查询
            ScoreAccount account = scoreCenter.FindQueryCacheValue(queryFactor.Fans.Name);
            if (account == null)
                return;

            ScoreQueryResponse response = new ScoreQueryResponse
            {
                BusinessId = queryFactor.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                ScoreAccount = account,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            RespMessage respnseMsg = response;
            if (client != null)
                client.Send(respnseMsg);
        }
        /// <summary>
        /// 积分查询失败
        /// </summary>
        /// <param name="client"></param>
        /// <param name="factor"></param>
        /// <param name="message"></param>
        internal static void ResponseScoreQueryError(IClient client, ScoreQueryFactor factor, string message = "Unkown Error.")
        {
            // Error reply for a score query; factor must not be null because BusinessId is read
            // directly.
            ScoreQueryResponse response = new ScoreQueryResponse
            {
                BusinessId = factor.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            if (client != null)
                client.Send(response);
        }
        /// <summary>
        /// 响应积分导入成功信息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="importRequest"></param>
        /// <param name="isConflict"></param>
        /// <param name="isSecond">是否内存交互标识</param>
        internal static void ResponseScoreImportOK(IClient client, ScoreImportRequest importRequest, bool isConflict,
            bool isConfirmImport = false, bool isSecond = false)
        {
            // IsSuccess is always true here. The conflict, confirm and in-memory flags are passed
            // through from the caller, and the last two default to false.
            ScoreImportResponse response = new ScoreImportResponse()
            {
                BusinessId = importRequest.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "Success",
                IsConflict = isConflict,
                IsConfirmImport=isConfirmImport,
                IsSuccess = true,
                IsSecond = isSecond,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            RespMessage respnseMsg = response;
            if (client != null)
                client.Send(respnseMsg);
        }
        /// <summary>
        /// Export success: the caller's path goes back with CanExport set to true.
        /// </summary>
        internal static void ResponseScoreExportOK(IClient client, ScoreExportRequest exportRequest, string path)
        {
            ScoreExportResponse response = new ScoreExportResponse()
            {
                BusinessId = exportRequest.BusinessId,
                ResponseCode = IPCResponseCode.OK,
                Message = "success",
                Path=path,
                CanExport=true,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            RespMessage respnseMsg = response;
            if (client != null)
                client.Send(respnseMsg);
        }
        /// <summary>
        /// 响应积分导入失败信息
        /// </summary>
        /// <param name="client"></param>
        /// <param name="importRequest"></param>
        internal static void ResponseScoreImportError(IClient client, ScoreImportRequest importRequest,
             bool isConflict = false, bool isSecond = false,string backupTime="", string message = "Unkown Error.")
        {
            // Failure reply for an import: IsSuccess is false and the code is UNKOWN_ERR.
            // backupTime defaults to an empty string when the caller has none. IsConfirmImport is
            // not set here.
            ScoreImportResponse response = new ScoreImportResponse()
            {
                BusinessId = importRequest.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                IsConflict = isConflict,
                IsSuccess = false,
                IsSecond=isSecond,
                backupTime=backupTime,
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            RespMessage respnseMsg = response;
            if (client != null)
                client.Send(respnseMsg);
        }
        internal static void ResponseScoreExportError(IClient client, ScoreExportRequest exportRequest, string message = "Unkown Error.")
        {
            // On export failure Path is set to an empty string and CanExport to false, so the
            // reply offers no file location.
            ScoreExportResponse response = new ScoreExportResponse()
            {
                BusinessId = exportRequest.BusinessId,
                ResponseCode = IPCResponseCode.UNKOWN_ERR,
                Message = message,
                CanExport = false,
                Path="",
                SecondStamp = DateTimeBLL.CurrentSecondStamp()
            };

            RespMessage respnseMsg = response;
            if (client != null)
                client.Send(respnseMsg);
        }
    }
    #endregion
}
