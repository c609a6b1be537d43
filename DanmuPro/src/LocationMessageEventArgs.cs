/*
 * Internal event argument that carries a left and top coordinate pair with a guid string, all
 * assigned unchanged by the constructor.
 */
using System;

namespace DanmuPro
{
    class LocationMessageEventArgs : EventArgs
    {
        internal double left;
        internal double top;
        internal string guid;

        internal LocationMessageEventArgs(double left, double top, string guid)
        {
            this.left = left;
            this.top = top;
            this.guid = guid;
        }
    }
}
