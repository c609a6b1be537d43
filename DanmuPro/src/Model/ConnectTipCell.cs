/*
 * Pairs a platform id with its connection tip text and serializes both as a JSON object with
 * PlatformId and ConnectTip keys. Identity depends only on PlatformId, so in sets or dictionaries
 * two cells for the same platform count as one whatever their tips.
 */
using Calabash.Tools.Model.Serialize;
using CalabashTools;
using System;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class ConnectTipCell : IJsonSerialize
    {
        /// <summary>
        /// Both strings start empty, so GetHashCode and Equals work on a new cell; assigning null
        /// to PlatformId later makes them throw.
        /// </summary>
        internal ConnectTipCell() : base()
        {
            if (this.PlatformId == null)
                this.PlatformId = String.Empty;
            if (this.ConnectTip == null)
                this.ConnectTip = String.Empty;
        }

        public string PlatformId { get; set; }

        public string ConnectTip { get; set; }

        public string Serialize()
        {
            var dic = new System.Collections.Generic.Dictionary<string, object>();
            dic.Add("PlatformId", PlatformId);
            dic.Add("ConnectTip", ConnectTip);
            return SerializeJson<IDictionary<string, object>>.ConvertJson(dic);
        }

        public void Deserialize(string text)
        {

        }

        public override int GetHashCode()
        {
            return PlatformId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;
            // Compares the hash codes of PlatformId, so ConnectTip plays no part in equality.
            return (obj as ConnectTipCell).GetHashCode() == GetHashCode();
        }
    }
}
