/*
 * Stores the state for one OBS display: the settings item it was built from, a list of items
 * waiting to be shown, and a long stamp field. Beyond storing these values it has no behaviour.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using Calabash.Platform.Model;
using Calabash.Tools.Model;
using CalabashTools;
using LoadingIndicators.WPF;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem;
using DanmuPro.BLL;
using static DanmuPro.Distribute.ShowItem;
using DanmuPro.Model.Storage;

namespace DanmuPro.Handler
{
    public class OBSDanmuShowModel
    {
        public Model.ObsSettingModel.ItemObsListSetting.ShowItem obsSetting;
        public List<Distribute.ShowItem> needShowList;
        public long lastSetInfo;
        public OBSDanmuShowModel(DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem obsSetting)
        {
            this.obsSetting = obsSetting;
            // The pending list starts empty on every new instance, so callers may add to it at
            // once without a null check.
            this.needShowList = new List<Distribute.ShowItem>();
        }
    }
}
