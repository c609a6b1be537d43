/*
 * Plain data shapes: a SignInRecord lists RoomInfo anchors, each with a platform id, a room name
 * and per-fan scores kept as strings.
 */
using System.Collections.Generic;

namespace DanmuPro.Model.SignIn
{
    public class RoomInfo
    {
        public string PlatformId { get; set; }
        public string RoomName { get; set; }
        public List<SignInScore> SignInScoreList { get; set; }
    }
    public class SignInRecord
    {
        public List<RoomInfo> Anchors { get; set; }
    }
    public class SignInScore
    {
        public string FansName { get; set; }
        public string Score { get; set; }
        public string TotalScore { get; set; }
    }
}
