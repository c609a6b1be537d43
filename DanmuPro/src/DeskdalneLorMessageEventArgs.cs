/*
 * Event argument that pairs a list of ShowItem entries with the desktop list setting that goes
 * with them. The constructor sets both public fields straight from its arguments and checks
 * neither.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    public class DeskdalneLorMessageEventArgs : EventArgs
    {
        public List<ShowItem> danmus;

        public DesktopSettingModel.ItemDesktopListSetting desktopListSetting;

        public DeskdalneLorMessageEventArgs(List<ShowItem> danmus, DesktopSettingModel.ItemDesktopListSetting desktopListSetting)
        {
            this.danmus = danmus;
            this.desktopListSetting = desktopListSetting;
        }
    }
}
