// Stand-in for the maker's Calabash.Protocol.Daemon (not shipped): the comments of the room, the
// Daemon's reports, comments sent into the room and a viewer's totals.
using Calabash.Platform.Model;
using System.Collections.Generic;

namespace Calabash.Protocol.Daemon
{
    /// <summary>A batch of the room's comments, one list for each kind.</summary>
    public class DanmuResp : DaemonRespMessage
    {
        public List<ChatMessage> chats = new List<ChatMessage>();
        public List<SendGiftMessage> gifts = new List<SendGiftMessage>();
        public List<JoinRoomMessage> joins = new List<JoinRoomMessage>();
        public List<FollowMessage> follows = new List<FollowMessage>();
        public List<NoticeMessage> notices = new List<NoticeMessage>();
    }

    public class ReportResp : DaemonRespMessage
    {
        public string message;
    }

    public class ErrorResp : DaemonRespMessage
    {
        public string message;
    }

    /// <summary>Sends a comment into the room.</summary>
    public class SendChatReq : DaemonReqMessage
    {
        public string requestId;
        public string content;
        public int weight;
    }

    public class SendChatResp : DaemonRespMessage
    {
        public string requestId;
        public string result;
    }

    /// <summary>Asks for one viewer's totals in the room.</summary>
    public class UserDanmuDetailReq : DaemonReqMessage
    {
        public string platformId;
        public string roomName;
        public string userId;
        public string userName;
    }

    public class UserDanmuDetailResp : DaemonRespMessage
    {
        public List<DetailItem> details = new List<DetailItem>();
    }

    public class DetailItem
    {
        public string userId;
        public string userName;
        public decimal giftValue;
        public long chatNum;
    }
}
