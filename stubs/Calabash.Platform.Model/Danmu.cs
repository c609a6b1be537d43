// Stand-in for the maker's Calabash.Platform.Model (not shipped): the comments the Daemon hands
// on from a live room. Danmu is any item of the feed; UserDanmu one sent by a viewer.
using System;

namespace Calabash.Platform.Model
{
    public class Danmu
    {
        public string FromClient { get; set; }
        public DateTime RecvTime { get; set; }
    }

    public class UserDanmu : Danmu
    {
        public User FromUser { get; set; }
    }

    public class ChatMessage : UserDanmu
    {
        public string Text { get; set; }
    }

    public class SendGiftMessage : UserDanmu
    {
        public string GiftId { get; set; }
        public int Count { get; set; }
        public int ActualCount { get; set; }
        public int Combo { get; set; }
        public bool IsFree { get; set; }
        public bool HitTotal { get; set; }
        public string SendActionId { get; set; }
        public string ToUserId { get; set; }
        public string ToUserName { get; set; }
    }

    public class JoinRoomMessage : UserDanmu
    {
        public string ActionId { get; set; }
        public string TransportId { get; set; }
    }

    public class FollowMessage : UserDanmu
    {
    }

    /// <summary>A notice of the platform, not sent by a viewer.</summary>
    public class NoticeMessage : Danmu
    {
        public string Content { get; set; }
    }
}
