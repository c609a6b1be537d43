using System.Collections.Generic;
using Calabash.Tools.Model.Protocol;
using CalabashTools;

namespace Calabash.Dialog.Model
{
    /// <summary>
    /// 各平台最近选择的房间（history.json），最新的房间在列表末尾
    /// </summary>
    public class PlatformHistory
    {
        /// <summary>
        /// 每个平台保留的房间数
        /// </summary>
        public int Max { get; set; }

        public Dictionary<string, RoomHistory> History { get; set; } = new Dictionary<string, RoomHistory>();

        /// <summary>
        /// 记录房间：已有的移到末尾，超出 Max 时去掉最早的
        /// </summary>
        public void Add(UniqueRoom room)
        {
            if (room == null || string.IsNullOrEmpty(room.PlatformId) || string.IsNullOrEmpty(room.RoomName))
            {
                return;
            }
            // A key that maps to null is replaced, just like a missing key.
            if (!History.ContainsKey(room.PlatformId) || History[room.PlatformId] == null)
            {
                History[room.PlatformId] = new RoomHistory();
            }
            List<string> list = History[room.PlatformId].RoomList;
            // Removing the name first keeps names unique and moves a repeat to the end; e.g. [a,
            // b, c] plus a gives [b, c, a].
            list.Remove(room.RoomName);
            list.Add(room.RoomName);
            // A Max of zero or less means no limit; with Max 2, [a, b] plus c leaves [b, c].
            while (Max > 0 && list.Count > Max)
            {
                list.RemoveAt(0);
            }
        }

        public void Remove(UniqueRoom room)
        {
            if (room == null || string.IsNullOrEmpty(room.PlatformId) || !History.ContainsKey(room.PlatformId) || History[room.PlatformId] == null)
            {
                return;
            }
            // Missing names are ignored, and an emptied list stays under its key.
            History[room.PlatformId].RoomList.Remove(room.RoomName);
        }

        public string Serialize()
        {
            return SerializeJson<PlatformHistory>.ConvertJson(this);
        }
    }

    public class RoomHistory
    {
        public List<string> RoomList { get; set; } = new List<string>();

        /// <summary>
        /// 最近的房间号，没有则为空串
        /// </summary>
        public string LastRoomName()
        {
            return RoomList.Count == 0 ? "" : RoomList[RoomList.Count - 1];
        }
    }
}
