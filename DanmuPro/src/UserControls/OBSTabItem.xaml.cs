/*
 * Holds the state of one user-control tab: settings, the currently selected show item, a public
 * font string, a client proxy, and platform grade and display-property lists.
 */
using Calabash.Platform.Model;
using Calabash.Dialog;
using DanmuPro.Controls;
using DanmuPro.Distribute;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UserControls
{
    public partial class OBSTabItem : UserControl
    {
        private Settings settings;
        private DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem currentSetting;
        public string font;

        private ClientProxy clientProxy;

        /// <summary>
        /// Both lists start empty rather than null, so they can be enumerated or filled without a
        /// null check.
        /// </summary>
        private List<UserGrade> platformGradeList = new List<UserGrade>();
        private List<DisplayProperty> platformPropertyList = new List<DisplayProperty>();

        /// <summary>
        /// Starts null, so code that reads it must assign it first or check for null.
        /// </summary>
        private PlatformConf _platformConf = null;
    }
}
