/*
 * Holds per-platform connection tips in a set that is filled from JSON and written back as JSON
 * through the IJsonSerialize members. Instance() creates the set once. Deserialize adds to it, and
 * FindTipByPlatformId searches it by platform id.
 */
using System.Collections.Generic;
using CalabashTools;
using Calabash.Tools.Model.Serialize;

namespace DanmuPro.Model.Storage
{
    class PlatformConnectTipMapping : IJsonSerialize
    {
        private static PlatformConnectTipMapping _instance;

        private ISet<ConnectTipCell> Tips { get; set; }

        private PlatformConnectTipMapping()
        {
            if (this.Tips == null)
            {
                this.Tips = new HashSet<ConnectTipCell>();
            }
        }

        internal static PlatformConnectTipMapping Instance()
        {
            if (null == PlatformConnectTipMapping._instance)
            {
                PlatformConnectTipMapping._instance =
                    new PlatformConnectTipMapping();
            }
            return PlatformConnectTipMapping._instance;
        }

        public void Deserialize(string text)
        {
            // Empty or unparseable text leaves the existing tips unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            IList<ConnectTipCell> cells =
                SerializeJson<IList<ConnectTipCell>>.Instance(text);
            if (cells == null)
            {
                return;
            }
            // Cells are added to the tips already held instead of replacing them. Whether equal
            // cells collapse depends on ConnectTipCell's equality.
            foreach (ConnectTipCell cell in cells)
            {
                this.Tips.Add(cell);
            }
        }

        internal string FindTipByPlatformId(string platformId)
        {
            if (this.Tips == null)
            {
                return string.Empty;
            }

            // Returns the first matching tip in set enumeration order, or an empty string when no
            // platform id matches.
            foreach(ConnectTipCell tip in this.Tips)
            {
                if (tip.PlatformId.Equals(platformId))
                    return tip.ConnectTip;
            }

            return string.Empty;
        }

        public string Serialize()
        {
            return SerializeJson<ISet<ConnectTipCell>>.ConvertJson(this.Tips);
        }

        private void Push(string platformId, string tip)
        {
        }
    }
}
