/*
 * Event argument that pairs a list of ShowItem entries with a ReadSettingModel. The public fields
 * receive the constructor arguments directly and can be reassigned later.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class ReadDanmuMessageEventArgs : EventArgs
    {
        public List<ShowItem> danmus;

        public ReadSettingModel readSetting;

        public ReadDanmuMessageEventArgs(List<ShowItem> danmus, ReadSettingModel readSetting)
        {
            this.danmus = danmus;
            this.readSetting = readSetting;
        }
    }
}
