// Stand-in for the maker's Calabash.Protocol.Daemon (not shipped): choosing, connecting and
// closing a live room, and what the Daemon tells about the room's platform.
using Calabash.Platform.Model;
using System.Collections.Generic;

namespace Calabash.Protocol.Daemon
{
    /// <summary>Asks for the platform's properties of a room (answered by PlatformPropertyResp).</summary>
    public class PlatformPropertyReq : DaemonReqMessage
    {
        public string platformId;
        public string roomName;
    }

    public class PlatformPropertyResp : DaemonRespMessage
    {
        public bool success;
        public string platformWebURL;
        public bool canSendDanmu;
        public bool isChatTitleWithLevel;
        public bool isGiftTitleWithLevel;
        public bool isJoinTitleWithLevel;
        public bool isFollowTitleWithLevel;
        public Currency defaultCurrency;
        public List<UserGrade> grades = new List<UserGrade>();
        public List<DisplayProperty> properties = new List<DisplayProperty>();
        public List<Face> faces = new List<Face>();
        public List<Gift> platformGifts = new List<Gift>();
        public List<Gift> roomGifts = new List<Gift>();
        public List<Action> joinActions = new List<Action>();
        public List<Action> joinTransports = new List<Action>();
    }

    /// <summary>Starts receiving the comments of a room.</summary>
    public class ConnectRoomReq : DaemonReqMessage
    {
        public string platformId;
        public string roomName;
    }

    public class CloseRoomReq : DaemonReqMessage
    {
    }

    /// <summary>Checks the platform cookies of the logged-in room manager.</summary>
    public class CheckCookiesReq : DaemonReqMessage
    {
        public Dictionary<string, string> cookies = new Dictionary<string, string>();
    }

    public class CheckCookiesResp : DaemonRespMessage
    {
        /// <summary>Name of the logged-in user; empty when the cookies are not a login.</summary>
        public string userName;
        public Dictionary<string, string> cookies = new Dictionary<string, string>();
    }
}
