// Stand-in for the maker's Calabash.Protocol.Daemon (not shipped): wire type codes of the Daemon
// messages, found by the serializer as every IMessageTypeCodeService is.
using System.Collections.Generic;

namespace Calabash.Protocol.Daemon
{
    class DaemonMessageTypeCodeService : IMessageTypeCodeService
    {
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items => list;

        private static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>() {
            new MessageTypeMapItem (3001, typeof (PlatformPropertyReq)),
            new MessageTypeMapItem (3002, typeof (PlatformPropertyResp)),
            new MessageTypeMapItem (3003, typeof (ConnectRoomReq)),
            new MessageTypeMapItem (3004, typeof (CloseRoomReq)),
            new MessageTypeMapItem (3005, typeof (DanmuResp)),
            new MessageTypeMapItem (3006, typeof (ReportResp)),
            new MessageTypeMapItem (3007, typeof (ErrorResp)),
            new MessageTypeMapItem (3008, typeof (CheckCookiesReq)),
            new MessageTypeMapItem (3009, typeof (CheckCookiesResp)),
            new MessageTypeMapItem (3010, typeof (SendChatReq)),
            new MessageTypeMapItem (3011, typeof (SendChatResp)),
            new MessageTypeMapItem (3012, typeof (UserDanmuDetailReq)),
            new MessageTypeMapItem (3013, typeof (UserDanmuDetailResp)),
        };
    }
}
