/*
 * Internal event argument that pairs a list of ShowItem entries with a SpeakSettingModel. The
 * constructor stores both references in internal fields without any checks.
 */
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    class SpeakMessageEventArgs : EventArgs
    {
        internal List<ShowItem> danmus;
        internal SpeakSettingModel speakSetting;

        internal SpeakMessageEventArgs(List<ShowItem> danmus, SpeakSettingModel speakSetting)
        {
            this.danmus = danmus;
            this.speakSetting = speakSetting;
        }
    }
}
