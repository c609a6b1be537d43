/*
 * Event argument that holds a list of Danmu items, storing the caller's list reference as passed
 * to the constructor.
 */
using Calabash.Platform.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class DanmuMessageEventArgs : EventArgs
    {
        public List<Danmu> danmus;

        public DanmuMessageEventArgs(List<Danmu> danmus)
        {
            this.danmus = danmus;
        }
    }
}
