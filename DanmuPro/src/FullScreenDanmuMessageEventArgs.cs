/*
 * Internal event argument that bundles a list of ShowItem entries with a full-screen list setting.
 * The constructor assigns both fields directly, so the receiver gets the same list object the
 * sender built.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    class FullScreenDanmuMessageEventArgs : EventArgs
    {
        internal List<ShowItem> danmus;

        internal FullScreenSettingModel.ItemFullScreenListSetting fullScreenListSetting;

        internal FullScreenDanmuMessageEventArgs(List<ShowItem> danmus, FullScreenSettingModel.ItemFullScreenListSetting fullScreenListSetting)
        {
            this.danmus = danmus;
            this.fullScreenListSetting = fullScreenListSetting;
        }
    }
}
