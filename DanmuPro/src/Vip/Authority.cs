// One VIP package (id and expiry) the user owns.
using System;

namespace DanmuPro.Vip
{
    public class Authority
    {
        /// <summary>Package id, e.g. containing "TTS" or "TTS2".</summary>
        public string Id { get; set; }

        /// <summary>
        /// Filled from the server's "expiredDate". One missing or unreadable value loses the whole
        /// list.
        /// </summary>
        public DateTime ExpiredDate { get; set; }

        /// <summary>Set by MainWindow from Id: 1 basic, 2 advanced, 0 none.</summary>
        public int PackageType { get; set; }
    }
}
