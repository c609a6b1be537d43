/*
 * Public event type whose ShowItem list field and constructor are both internal; the constructor
 * stores the list reference as passed.
 */
using DanmuPro.Distribute;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class RecordLogMessageEventArgs : EventArgs
    {
        internal List<ShowItem> danmus;

        internal RecordLogMessageEventArgs(List<ShowItem> danmus)
        {
            this.danmus = danmus;
        }
    }
}
