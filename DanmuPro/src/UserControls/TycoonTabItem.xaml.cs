using Calabash.Platform.Model;
using Calabash.Tools;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.Distribute;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.TycoonSettingModel;
using Keys = System.Windows.Forms.Keys;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ColorDialog = System.Windows.Forms.ColorDialog;
using Calabash.Dialog;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TycoonTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonTabItem : UserControl
    {
        public string font;

        private Settings settings;

        private TycoonSetting currentSetting;
        private ClientProxy clientProxy;
        private TycoonProxy tycoonProxy;
        private List<UserGrade> platformGradeList;
        private List<DisplayProperty> platformPropertyList;

        private PlatformConf _platformConf;

#if false // rival of the TycoonTabItem(name, guid, platformConf) constructor in TycoonTabItem.InitMenus, the one callers use; this one calls members no piece has
        public TycoonTabItem()
        {
            InitializeComponent();
            Logger.Info("当前定制平台：" + Utility.CommandLineUtil.PlatformFolderName);
            this.clientProxy = ClientProxy.Instance();
            this.tycoonProxy = TycoonProxy.Instance();
            // The three loaders run after InitializeComponent because they set properties on
            // controls the XAML creates. ClientProxy and TycoonProxy are taken as shared
            // instances, so this tab uses the same proxies as the rest of the app.
            LoadBannerPanelSetting();
            LoadSubMenuSetting();
            LoadRuleSetting();
        }

        /// <summary>
        /// The page opens on the chat view: the info list and chat rules are visible, and the gift,
        /// follow, notice and style banner panels stay collapsed until a sub-menu is picked.
        /// </summary>
        private void LoadBannerPanelSetting()
        {
            TycoonFunctionStackPanel.Visibility = Visibility.Visible;
            TycoonInfoScrollViewer.Visibility = Visibility.Visible;
            TycoonBannerGiftPanel.Visibility = Visibility.Collapsed;
            TycoonBannerFollowPanel.Visibility = Visibility.Collapsed;
            TycoonBannerNoticePanel.Visibility = Visibility.Collapsed;
            TycoonBannerStylePanel.Visibility = Visibility.Collapsed;
            TycoonDanmuScrollViewer.Visibility = Visibility.Visible;
            TycoonDanmuRulesStackPanel.Visibility = Visibility.Visible;
            TycoonBannerDanmuPanel.Visibility = Visibility.Visible;
        }

        private void LoadSubMenuSetting()
        {
            // Only the chat menu is passed true, which matches it being the panel shown on open;
            // every menu routes to ReadSubMenu_Click.
            InfoMenu.SetSubMenuInfo("info", false, ReadSubMenu_Click);
            DanmuMenu.SetSubMenuInfo("danmu", true, ReadSubMenu_Click);
            GiftMenu.SetSubMenuInfo("gift", false, ReadSubMenu_Click);
            JoinMenu.SetSubMenuInfo("join", false, ReadSubMenu_Click);
            FollowMenu.SetSubMenuInfo("follow", false, ReadSubMenu_Click);
            NoticeMenu.SetSubMenuInfo("notice", false, ReadSubMenu_Click);
            SignInMenu.SetSubMenuInfo("signIn", false, ReadSubMenu_Click);
        }

        /// <summary>
        /// Chat rules start with the length rule on and the prefix and filter-word rules off.
        /// </summary>
        private void LoadRuleSetting()
        {
            // Checking the box alone does not run its Click handler, so each handler is called
            // directly to apply the checked state to the rest of the panel.
            DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked = true;
            // The null event args mean the handler can only rely on the sender, not on routed
            // event data.
            DanmuRuleOnlyShowDanmuLengthCheckBox_Click(DanmuRuleOnlyShowDanmuLengthCheckBox, null);
            DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked = false;
            DanmuRuleOnlyShowDanmuStartCheckBox_Click(DanmuRuleOnlyShowDanmuStartCheckBox, null);
            DanmuRuleFilterWordsCheckBox.IsChecked = false;
            DanmuRuleFilterWordsCheckBox_Click(DanmuRuleFilterWordsCheckBox, null);
        }
#endif
    }
}
