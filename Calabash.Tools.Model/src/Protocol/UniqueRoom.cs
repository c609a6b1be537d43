namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// Identifies a room by platform and room name together.
    /// </summary>
    public class UniqueRoom
    {
        /// <summary>
        /// Needed for serializers that create the object before setting its properties. Both fields
        /// start as null.
        /// </summary>
        public UniqueRoom() { }

        /// <summary>
        /// Either argument may be null. Equals and GetHashCode treat null the same as an empty
        /// string.
        /// </summary>
        public UniqueRoom(string platformId, string roomName)
        {
            this.PlatformId = platformId;
            this.RoomName = roomName;
        }

        /// <summary>
        /// 平台ID
        /// </summary>
        public string PlatformId { get; set; }

        /// <summary>
        /// 房间ID
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// 相等操作 房间名和平台相同则判断相同
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {

            // Null and other types, subclasses included, are never equal.
            if (obj == null)
            {
                return false;
            }
            // An exact type match keeps Equals symmetric between a UniqueRoom and a derived
            // instance.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            // Equality compares both fields, treating null as empty, so Equals and
            // GetHashCode always agree for hashed collections.
            UniqueRoom other = (UniqueRoom)obj;
            // The comparison is ordinal and case-sensitive, so "Room" and "room" are different
            // rooms.
            return string.Equals(this.PlatformId ?? "", other.PlatformId ?? "")
                && string.Equals(this.RoomName ?? "", other.RoomName ?? "");
        }

        /// <summary>
        /// hashcode 平台和房间拼接作为hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Joins as "platform|room". A null field formats as empty, so null and "" give the
            // same key. Changing either property after insertion into a set or dictionary loses
            // the entry.
            return string.Format("{0}|{1}", this.PlatformId, this.RoomName).GetHashCode();
        }
    }
}
