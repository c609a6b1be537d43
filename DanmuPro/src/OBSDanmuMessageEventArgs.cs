/*
 * Event argument that pairs a list of ShowItem entries with an OBS list setting. Both public
 * fields take the constructor arguments as given, with no null checks.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class OBSDanmuMessageEventArgs : EventArgs
    {
        public List<ShowItem> danmus;

        public ObsSettingModel.ItemObsListSetting obsListSetting;

        public OBSDanmuMessageEventArgs(List<ShowItem> danmus, ObsSettingModel.ItemObsListSetting obsListSetting)
        {
            this.danmus = danmus;
            this.obsListSetting = obsListSetting;
        }
    }
}
