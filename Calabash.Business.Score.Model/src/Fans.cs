using Calabash.Tools.Model.Protocol;
namespace Calabash.Business.Score.Model
{
    public class Fans : IUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }

        /// <summary>
        /// 用户身份
        /// </summary>
        public int UserRole { get; set; }

        /// <summary>
        /// Leaves Id null, so equality and hashing use Name until an Id is set.
        /// </summary>
        public Fans() { }
        public Fans(string id) { this.Id = id; }

        /// <summary>
        /// For a fan with no Id this changes the hash, so rename it before it goes into a hashed
        /// set, not while it is in one.
        /// </summary>
        public Fans Rename(string name)
        {
            this.Name = name;
            return this;
        }

        public Fans Reicon(string icon)
        {
            this.Icon = icon;
            return this;
        }

        public Fans ReUserRole(int userRole)
        {
            this.UserRole = userRole;
            return this;
        }

        /// <summary>
        /// Equality compares the Id, or the Name when there is no Id, so a fan with Id "x" equals a
        /// fan with no Id whose Name is "x".
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            Fans other = (Fans)obj;
            // The fallback is applied to each side separately, so an Id on one side can be
            // compared to a Name on the other.
            return string.Equals(other.Id ?? other.Name, this.Id ?? this.Name);
        }

        /// <summary>
        /// The hash uses Id when present, otherwise Name. A fan with a null Id and a null Name
        /// throws here.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Id == null)
            {
                return this.Name.GetHashCode();
            }
            else
            {
                return this.Id.GetHashCode();
            }
        }
    }
}
