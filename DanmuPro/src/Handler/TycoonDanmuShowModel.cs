/*
 * Groups the state of one tycoon display: its settings, a pending-item list that
 * TycoonDanmuHandler fills and drains, a window built from the settings' Guid and the main
 * window's login proxy, and the millisecond stamp of the last info refresh.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Handler
{
    public class TycoonDanmuShowModel
    {
        public Model.TycoonSettingModel.TycoonSetting tycoonSetting;
        public List<Distribute.ShowItem> needShowList;
        public TycoonDanmuWindow tycoonDanmuWindow;
        public long lastSetInfo;
        public TycoonDanmuShowModel(Model.TycoonSettingModel.TycoonSetting tycoonSetting,MainWindow mainWindow)
        {
            this.tycoonSetting = tycoonSetting;
            this.needShowList = new List<Distribute.ShowItem>();
            this.tycoonDanmuWindow = new TycoonDanmuWindow(tycoonSetting.Guid,mainWindow, mainWindow.LoginProxy);
        }
    }
}
