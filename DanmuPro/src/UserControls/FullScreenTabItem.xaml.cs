/*
 * Backs a WPF user control for one full-screen tab: the constructor only loads the XAML layout,
 * while the fields hold the settings, a client proxy, platform grade and display-property lists,
 * platform config and a list handler. In this code only the font and the two lists get starting
 * values.
 */
using System.Collections.Generic;
using System.Windows;

using System.Windows.Controls;
using DanmuPro.Model;
using DanmuPro.Distribute;
using Newtonsoft.Json;
using System.Windows.Threading;
using static DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting;
using Calabash.Platform.Model;
using DanmuPro.Handler;
using Calabash.Log;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// FullScreenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        private Settings settings = null;
        private DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem currentSetting = null;
        /// <summary>
        /// A public font name used as the default; callers can change it after construction.
        /// </summary>
        public string font = "方正兰亭准黑简体";
        private ClientProxy clientProxy;
        /// <summary>
        /// Starts as an empty list rather than null, so it can be read before anything fills it.
        /// </summary>
        List<UserGrade> platformGradeList = new List<UserGrade>();
        DefaultConfigModel.PlatformConf _platformConf = null;
        List<DisplayProperty> platformPropertyList = new List<DisplayProperty>();
        FullScreenDanmuListHandler handler;
        public FullScreenTabItem()
        {
            // Builds the elements declared in the XAML; named controls are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
