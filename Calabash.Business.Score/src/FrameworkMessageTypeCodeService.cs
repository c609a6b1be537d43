/*
 * Registers the numeric message codes of the score business with the protocol layer. A static
 * table ties each code to one request or response class, and the IMessageTypeCodeService.Items
 * property exposes that table. Requests sit in the 100000 range and responses in the 200000 range,
 * and within each range the sign-in messages sit apart from the score messages, which start at
 * x01001 and x02001.
 */
using System.Collections.Generic;
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;
using Calabash.Protocol;

namespace Calabash.Business.Score
{
    class FrameworkMessageTypeCodeService : IMessageTypeCodeService
    {
        /// <summary>
        /// Every code and every type appears once. For 100000–100007 and 102001–102003 the reply
        /// code is the request code plus 100000, while MusicFactor at 101001 has no 201001 entry.
        /// </summary>
        private static List<MessageTypeMapItem> LIST = new List<MessageTypeMapItem>(){

			/*
			 * ==============================请求指令=============================
			 */
			new MessageTypeMapItem(100000, typeof(Heartbeat)),
			new MessageTypeMapItem(100001, typeof(SignInHistoryRequest)),
			new MessageTypeMapItem(100002, typeof(SignInManagementRequest)),
			new MessageTypeMapItem(100003, typeof(SignInSearchRequest)),
			new MessageTypeMapItem(100004, typeof(SignInDateFactor)),
			new MessageTypeMapItem(100005, typeof(SignInFactor)),
			new MessageTypeMapItem(100006, typeof(UserChangedFactor)),
			new MessageTypeMapItem(100007, typeof(SeriesSignListFactor)),
			new MessageTypeMapItem(100008, typeof(PluginsIdRequest)),
			new MessageTypeMapItem(100009, typeof(SignInImportFactor)),

			new MessageTypeMapItem(101001, typeof(MusicFactor)),
			new MessageTypeMapItem(102001, typeof(ScoreQueryFactor)),
			new MessageTypeMapItem(102002, typeof(ScoreImportRequest)),
			new MessageTypeMapItem(102003, typeof(ScoreExportRequest)),
            /*
			 * ==============================应答指令=============================
			 */

			new MessageTypeMapItem(200000, typeof(SignInHeartbeatResponse)), //签到系统心跳应答
			new MessageTypeMapItem(200001, typeof(SignInHistoryResponse)),
			new MessageTypeMapItem(200002, typeof(SignInManagementResponse)),
			new MessageTypeMapItem(200003, typeof(SignInSearchResponse)),
			new MessageTypeMapItem(200004, typeof(SignInDateResponse)),
			new MessageTypeMapItem(200005, typeof(SignInResponse)),
			new MessageTypeMapItem(200006, typeof(UserChangedResponse)),
			new MessageTypeMapItem(200007, typeof(SeriesSignListResponse)),
			new MessageTypeMapItem(200008, typeof(WelcomeResponse)),
			new MessageTypeMapItem(200009, typeof(PluginsIdResponse)),
			new MessageTypeMapItem(202001, typeof(ScoreQueryResponse)), //查询积分返回
			new MessageTypeMapItem(202002, typeof(ScoreImportResponse)), //导入积分返回
			new MessageTypeMapItem(202003, typeof(ScoreExportResponse)), //导出积分返回
        };

        /// <summary>
        /// Explicit implementation, so this property is reached only through the interface; it
        /// returns the shared static list itself, not a copy.
        /// </summary>
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items
        {
            get { return LIST; }
        }
    }
}
