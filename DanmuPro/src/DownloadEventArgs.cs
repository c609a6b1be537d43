/*
 * Event argument that carries one string, mid, set by the constructor and writable afterwards.
 */
using System;

namespace DanmuPro
{
    public class DownloadEventArgs : EventArgs
    {
        public string mid { set; get; }

        public DownloadEventArgs(string m)
        {
            this.mid = m;
        }
    }
}
