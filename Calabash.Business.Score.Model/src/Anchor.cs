/*
 * Models a streamer that is identified by its room. The constructor takes a room and an id. Rename
 * and Reicon change this instance and return it, so calls can be chained. Equality and the hash
 * code are built only from the room's PlatformId and RoomName. Id, Name, Icon and LastSignInStamp
 * play no part in them.
 */
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 主播
    /// </summary>
    public class Anchor : IUser
    {
        public string Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public UniqueRoom UniqueRoom
        {
            get;
            set;
        }

        public string Icon
        {
            get;
            set;
        }

        public int LastSignInStamp
        {
            get;
            set;
        }

        /// <summary>
        /// Only Id and the room are set here. Name and Icon stay null and LastSignInStamp stays 0
        /// until they are assigned.
        /// </summary>
        public Anchor(UniqueRoom uniqueRoom, string id)
        {
            this.Id = id;
            this.UniqueRoom = uniqueRoom;
        }

        /// <summary>
        /// Returns the same instance, so calls can chain, as in new Anchor(room,
        /// id).Rename(n).Reicon(i).
        /// </summary>
        public Anchor Rename(string name)
        {
            this.Name = name;
            return this;
        }

        public Anchor Reicon(string icon)
        {
            this.Icon = icon;
            return this;
        }

        /// <summary>
        /// Equality compares the rooms; no room counts as a room with empty platform and name.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The exact runtime types must match, so an instance of a derived class never equals a
            // plain Anchor.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            return object.Equals((obj as Anchor).UniqueRoom ?? new UniqueRoom(), this.UniqueRoom ?? new UniqueRoom());
        }

        public override int GetHashCode()
        {
            // An empty or null platform becomes "", and RoomName gets a "|" prefix only when it is
            // not empty. For example, platform "p" with room "r" hashes "p|r", while a null room
            // hashes "".
            string platformId = this.UniqueRoom == null ? "" : (string.IsNullOrEmpty(this.UniqueRoom.PlatformId) ? "" : string.Format("{0}", this.UniqueRoom.PlatformId));
            string roomName = this.UniqueRoom == null ? "" : (string.IsNullOrEmpty(this.UniqueRoom.RoomName) ? "" : string.Format("|{0}", this.UniqueRoom.RoomName));

            return string.Format("{0}{1}", platformId, roomName).GetHashCode();
        }
    }
}
