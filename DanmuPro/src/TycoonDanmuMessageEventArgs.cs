/*
 * Event argument that pairs a list of ShowItem entries with a TycoonSettingModel.TycoonSetting.
 * The constructor stores both references in public fields without copying or validating them.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class TycoonDanmuMessageEventArgs : EventArgs
    {
        public List<ShowItem> danmus;

        public TycoonSettingModel.TycoonSetting tycoonSetting;

        public TycoonDanmuMessageEventArgs(List<ShowItem> danmus, TycoonSettingModel.TycoonSetting tycoonSetting)
        {
            this.danmus = danmus;
            this.tycoonSetting = tycoonSetting;
        }
    }
}
