/*
 * Pairs a platform identifier with a connection tip and writes both to JSON through a dictionary
 * keyed by the property names. Hashing and equality use only PlatformId, so two cells with the
 * same PlatformId but different tips count as the same entry in a set or dictionary.
 */
namespace DanmuPro.Model {

    using Calabash.Tools.Model.Serialize;
    using System.Collections.Generic;
    using CalabashTools;

    internal class ConnectTipCell : IJsonSerialize{


        public string PlatformId { get; set; }

        public string ConnectTip { get; set; }

        /// <summary>
        /// Properties start as null, so both checks always run here, giving GetHashCode a non-null
        /// PlatformId on a new instance.
        /// </summary>
        internal ConnectTipCell() {
           
            if (PlatformId == null) {
                PlatformId = string.Empty;
            }
            if (ConnectTip == null) {
                ConnectTip = string.Empty;
            }
        }

        public string Serialize() {

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("PlatformId", this.PlatformId);
            dic.Add("ConnectTip" ,this.ConnectTip);
            string text = SerializeJson<IDictionary<string, object>>.ConvertJson(dic);
            return text;
        }


        public void Deserialize(string text) {

        }

        public override int GetHashCode() {
            return this.PlatformId.GetHashCode();
        }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            // An exact type match is required, so a subclass instance never equals a base
            // instance.
            if (this.GetType() != obj.GetType()) return false;
            return (obj as ConnectTipCell).GetHashCode() == this.GetHashCode();
        }
    }
}
