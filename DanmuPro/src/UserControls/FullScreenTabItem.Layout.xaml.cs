/*
 * Builds this control's whole visual tree in code: a root Grid holding a function-selection panel,
 * seven scrollable settings pages and a style panel. Every created element is kept in an internal
 * field, so the rest of the partial class can reach it. InitializeComponent runs once, guarded by
 * _contentLoaded, and calls one Build method per section in a fixed order. Each Build method
 * creates controls through small static helpers; each helper appends an element to a Panel's
 * Children and attaches one event handler. Controls on one page mostly share a handler, so that
 * handler gets the individual control only through its sender argument. All fields stay null until
 * InitializeComponent has run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using TextBox = System.Windows.Controls.TextBox;
using LoadingIndicators;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// FullScreenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        /// <summary>
        /// Set on the first InitializeComponent call. A second call then returns at once instead of
        /// replacing Content and subscribing every handler a second time.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Top of the function-selection section and a direct child of the root Grid. It holds
        /// SwitchToStyleSetButton above FunctionListPanel.
        /// </summary>
        internal StackPanel FullFunctionStackPanel;
        /// <summary>
        /// Added before FunctionListPanel, so it sits above the menu list in the vertical
        /// StackPanel. It raises SwitchToStyleSetButton_Click.
        /// </summary>
        internal Button SwitchToStyleSetButton;
        /// <summary>
        /// Holds the seven ReadSubMenu entries and then AddMenuButton, so AddMenuButton is always
        /// the last child.
        /// </summary>
        internal WrapPanel FunctionListPanel;
        /// <summary>
        /// First of seven ReadSubMenu children of FunctionListPanel. They are added in the order
        /// Info, Danmu, Gift, Join, Follow, Notice, SignIn, which is also their index order in
        /// FunctionListPanel.Children.
        /// </summary>
        internal ReadSubMenu InfoMenu;
        internal ReadSubMenu DanmuMenu;
        internal ReadSubMenu GiftMenu;
        internal ReadSubMenu JoinMenu;
        internal ReadSubMenu FollowMenu;
        internal ReadSubMenu NoticeMenu;
        internal ReadSubMenu SignInMenu;
        /// <summary>
        /// Added after all seven menus, so it wraps to the end of the WrapPanel. It raises
        /// AddMenuButton_Click.
        /// </summary>
        internal Button AddMenuButton;

        /// <summary>
        /// Outer ScrollViewer of the info page, filled through AddScrollPage's out parameter. The
        /// StackPanel it scrolls is not kept in a field, so the page content is reached through the
        /// four section panels below.
        /// </summary>
        internal ScrollViewer FullInfoScrollViewer;
        /// <summary>
        /// First of four info sections; it holds the font and colour buttons plus nine room-info
        /// checkboxes.
        /// </summary>
        internal StackPanel FullRoomInfoStackPanel;
        internal Button InfoFontStyleSetButton;
        /// <summary>
        /// Created with no size or fill, so it takes no space until code elsewhere in the class
        /// gives it some.
        /// </summary>
        internal System.Windows.Shapes.Rectangle InfoFontColorStyleRectangle;
        internal Button InfoFontColorSetButton;
        /// <summary>
        /// Second colour swatch of the room-info section, paired with InfoWarnColorSetButton the
        /// same way InfoFontColorStyleRectangle pairs with InfoFontColorSetButton.
        /// </summary>
        internal System.Windows.Shapes.Rectangle InfoWarnColorStyleRectangle;
        internal Button InfoWarnColorSetButton;
        internal CheckBox RoomInfoCheckBox;
        internal CheckBox RoomInfoGiftCountShowDetailsCheckBox;
        internal CheckBox RoomInfoAudienceCountCheckBox;
        internal CheckBox RoomInfoFollowCountCheckBox;
        internal CheckBox RoomInfoGiftCountCheckBox;
        internal CheckBox RoomInfoGuardCheckBox;
        internal CheckBox RoomInfoNobleCheckBox;
        internal CheckBox RoomInfoFansCheckBox;
        internal CheckBox RoomInfoOtherCheckBox;
        /// <summary>
        /// Second info section, with four checkboxes.
        /// </summary>
        internal StackPanel FullOBSInfoStackPanel;
        internal CheckBox OBSInfoCheckBox;
        internal CheckBox OBSInfoFrameCheckBox;
        internal CheckBox OBSInfoFPSCheckBox;
        internal CheckBox OBSInfoKBPSCheckBox;
        /// <summary>
        /// Third info section, with three checkboxes.
        /// </summary>
        internal StackPanel FullPCInfoStackPanel;
        internal CheckBox PCInfoCheckBox;
        internal CheckBox PCInfoCpuPersentCheckBox;
        internal CheckBox PCInfoMemoryPersentCheckBox;
        /// <summary>
        /// Fourth info section, with eight checkboxes.
        /// </summary>
        internal StackPanel FullCalabashInfoStackPanel;
        internal CheckBox CalabashInfoCheckBox;
        internal CheckBox CalabashInfoStartingDurationCheckBox;
        internal CheckBox CalabashInfoCurrentTimeCheckBox;
        internal CheckBox CalabashInfoDanmuCountCheckBox;
        internal CheckBox CalabashInfoSpeakerCountCheckBox;
        internal CheckBox CalabashInfoGiftCountCheckBox;
        internal CheckBox CalabashInfoNewFollowCheckBox;
        internal CheckBox CalabashInfoHostRankCheckBox;

        /// <summary>
        /// Outer ScrollViewer of the danmu page. Its inner StackPanel holds four role sections
        /// followed by FullDanmuRulesStackPanel.
        /// </summary>
        internal ScrollViewer FullDanmuScrollViewer;
        /// <summary>
        /// First role section. Like the host and room-manager sections, it runs: enable checkbox,
        /// font button, colour swatch, colour button, ten field checkboxes (some inside
        /// single-child Grids), a show-style TextBox and a format TextBlock.
        /// </summary>
        internal StackPanel FullDanmuNormalStackPanel;
        internal CheckBox AudienceDanmuCheckBox;
        internal Button AudienceDanmuFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle AudienceFontRectangle;
        internal Button AudienceFontColorSelectButton;
        /// <summary>
        /// Declared as Grid despite its name. It holds only AudienceRoleCheckBox, and the same
        /// holds for every *WrapPanel Grid in the role sections: each wraps exactly one CheckBox.
        /// </summary>
        internal Grid AudienceRoleWrapPanel;
        internal CheckBox AudienceRoleCheckBox;
        internal CheckBox AudienceNameCheckBox;
        internal CheckBox AudienceDanmuContentCheckBox;
        internal Grid AudienceLevelWrapPanel;
        internal CheckBox AudienceLevelCheckBox;
        internal Grid AudienceHeadWrapPanel;
        internal CheckBox AudienceHeadCheckBox;
        internal Grid AudienceRoomTitleWrapPanel;
        internal CheckBox AudienceRoomTitleCheckBox;
        internal Grid AudienceNobleTitleWrapPanel;
        internal CheckBox AudienceNobleTitleCheckBox;
        internal Grid AudiencePlatformWrapPanel;
        internal CheckBox AudiencePlatformVipCheckBox;
        internal CheckBox AudienceDanmuTimeCheckBox;
        /// <summary>
        /// One of four show-style TextBoxes on the danmu page. All of them share
        /// DanmuTextBox_TextChanged with DanmuStartTextBox and DanmuRuleFilterWordsTextBox.
        /// </summary>
        internal TextBox AudienceDanmuShowStyleTextBox;
        /// <summary>
        /// Added right after the show-style TextBox. It is a plain TextBlock with no handler, and
        /// nothing here sets its text.
        /// </summary>
        internal TextBlock AudienceDanmuFormatDisplayTextBlock;
        internal StackPanel FullDanmuHostStackPanel;
        internal CheckBox HostDanmuCheckBox;
        internal Button HostDanmuFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle HostFontRectangle;
        internal Button HostFontColorSelectButton;
        internal Grid HostRoleWrapPanel;
        internal CheckBox HostRoleCheckBox;
        internal CheckBox HostNameCheckBox;
        internal CheckBox HostDanmuContentCheckBox;
        internal Grid HostLevelWrapPanel;
        internal CheckBox HostLevelCheckBox;
        internal Grid HostHeadWrapPanel;
        internal CheckBox HostHeadCheckBox;
        internal Grid HostRoomTitleWrapPanel;
        internal CheckBox HostRoomTitleCheckBox;
        internal Grid HostNobleTitleWrapPanel;
        internal CheckBox HostNobleTitleCheckBox;
        internal Grid HostPlatformWrapPanel;
        internal CheckBox HostPlatformVipCheckBox;
        internal CheckBox HostDanmuTimeCheckBox;
        internal TextBox HostDanmuShowStyleTextBox;
        internal TextBlock HostDanmuFormatDisplayTextBlock;
        /// <summary>
        /// Shorter role section. It has role, name, content, head and time checkboxes, but no
        /// level, room-title, noble-title or platform fields.
        /// </summary>
        internal StackPanel FullDanmuSuperMgrStackPanel;
        internal CheckBox SuperMgrDanmuCheckBox;
        internal Button SuperMgrDanmuFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle SuperMgrFontRectangle;
        internal Button SuperMgrFontColorSelectButton;
        internal Grid SuperMgrRoleWrapPanel;
        internal CheckBox SuperMgrRoleCheckBox;
        internal CheckBox SuperMgrNameCheckBox;
        internal CheckBox SuperMgrDanmuContentCheckBox;
        internal Grid SuperMgrHeadWrapPanel;
        internal CheckBox SuperMgrHeadCheckBox;
        internal CheckBox SuperMgrDanmuTimeCheckBox;
        internal TextBox SuperMgrDanmuShowStyleTextBox;
        internal TextBlock SuperMgrDanmuFormatDisplayTextBlock;
        internal StackPanel FullDanmuRoomMgrStackPanel;
        internal CheckBox RoomMgrDanmuCheckBox;
        internal Button RoomMgrDanmuFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle RoomMgrFontRectangle;
        internal Button RoomMgrFontColorSelectButton;
        internal Grid RoomMgrRoleWrapPanel;
        internal CheckBox RoomMgrRoleCheckBox;
        internal CheckBox RoomMgrNameCheckBox;
        internal CheckBox RoomMgrDanmuContentCheckBox;
        internal Grid RoomMgrLevelWrapPanel;
        internal CheckBox RoomMgrLevelCheckBox;
        internal Grid RoomMgrHeadWrapPanel;
        internal CheckBox RoomMgrHeadCheckBox;
        internal Grid RoomMgrRoomTitleWrapPanel;
        internal CheckBox RoomMgrRoomTitleCheckBox;
        internal Grid RoomMgrNobleTitleWrapPanel;
        internal CheckBox RoomMgrNobleTitleCheckBox;
        internal Grid RoomMgrPlatformWrapPanel;
        internal CheckBox RoomMgrPlatformVipCheckBox;
        internal CheckBox RoomMgrDanmuTimeCheckBox;
        /// <summary>
        /// Declared as TextBox like the other show-style boxes, despite the TextBlock suffix in its
        /// name. It is wired to DanmuTextBox_TextChanged.
        /// </summary>
        internal TextBox RoomMgrDanmuShowStyleTextBlock;
        internal TextBlock RoomMgrDanmuFormatDisplayTextBlock;
        /// <summary>
        /// Filter rules for the danmu page, kept apart from the four role sections.
        /// </summary>
        internal StackPanel FullDanmuRulesStackPanel;
        internal CheckBox DanmuRuleOnlyShowSelfDefinedVipListCheckBox;
        internal CheckBox DanmuRuleOnlyShowDanmuLengthCheckBox;
        /// <summary>
        /// Numeric input from DanmuPro.Controls.NumberTextBox. It is added with plain Add, so no
        /// handler is attached here.
        /// </summary>
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuLengthTextBox;
        internal CheckBox DanmuRuleOnlyShowDanmuStartCheckBox;
        internal TextBox DanmuStartTextBox;
        /// <summary>
        /// Holds only DanmuRuleRoleFilterCheckBox. The four per-role checkboxes live in the
        /// separate DanmuRuleRoleWrapPanel that follows it.
        /// </summary>
        internal WrapPanel DanmuRuleRoleFilterWrapPanel;
        internal CheckBox DanmuRuleRoleFilterCheckBox;
        internal WrapPanel DanmuRuleRoleWrapPanel;
        internal CheckBox DanmuRuleHostFilterCheckBox;
        internal CheckBox DanmuRuleRoomMgrFilterCheckBox;
        internal CheckBox DanmuRuleSuperMgrFilterCheckBox;
        internal CheckBox DanmuAudienceFilterCheckBox;
        /// <summary>
        /// Holder for the minimum-level checkbox. The matching ComboBox sits in the separate
        /// DanmuRuleMinPlatformLevelWrapPanel.
        /// </summary>
        internal WrapPanel DanmuRuleMinPlatformLevelWrapPanelCheck;
        internal CheckBox DanmuRuleMinPlatformLevelCheckBox;
        internal WrapPanel DanmuRuleMinPlatformLevelWrapPanel;
        /// <summary>
        /// One of three min-level ComboBoxes, on the danmu, gift and join pages, that share
        /// ComboBox_SelectionChanged with FollowRuleMinPlatformLevelComboBox.
        /// </summary>
        internal ComboBox DanmuRuleMinPlatformLevelComboBox;
        internal CheckBox DanmuRuleFilterWordsCheckBox;
        internal Button FilterWordsImportButton;
        internal Button FilterWordsExportButton;
        internal TextBox DanmuRuleFilterWordsTextBox;

        /// <summary>
        /// Outer ScrollViewer of the gift page. Its sections come in the order free gift, paid
        /// gift, merge, rules.
        /// </summary>
        internal ScrollViewer FullGiftScrollViewer;
        /// <summary>
        /// The free-gift and paid-gift sections have the same shape: enable checkbox, font button,
        /// swatch, colour button, nine field checkboxes, show-style TextBox, format TextBlock.
        /// </summary>
        internal StackPanel FullFreeGiftStackPanel;
        internal CheckBox FullFreeGiftCheckBox;
        internal Button FreeGiftFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle FreeGiftFontRectangle;
        internal Button FreeGiftFontColorSelectButton;
        internal CheckBox FreeGiftNameCheckBox;
        internal CheckBox FreeGiftCountCheckBox;
        internal CheckBox FreeGiftComboCheckBox;
        internal CheckBox FreeGiftSenderNameCheckBox;
        internal Grid FreeGiftSenderLevelWrapPanel;
        internal CheckBox FreeGiftSenderLevelCheckBox;
        internal Grid FreeGiftSenderTitleWrapPanel;
        internal CheckBox FreeGiftSenderTitleCheckBox;
        internal Grid FreeGiftSenderRoomTitleWrapPanel;
        internal CheckBox FreeGiftSenderRoomTitleCheckBox;
        internal Grid FreeGiftSenderNobleTitleWrapPanel;
        internal CheckBox FreeGiftSenderNobleTitleCheckBox;
        internal Grid FreeGiftPlatformVipWrapPanel;
        internal CheckBox FreeGiftPlatformVipCheckBox;
        internal CheckBox FreeGiftSendTimeCheckBox;
        internal TextBox FreeGiftShowStyleTextBox;
        internal TextBlock FreeGiftFormatDisplayTextBlock;
        internal StackPanel FullPayGiftStackPanel;
        internal CheckBox FullPayGiftCheckBox;
        internal Button PayGiftFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle PayGiftFontRectangle;
        internal Button PayGiftFontColorSelectButton;
        internal CheckBox PayGiftNameCheckBox;
        internal CheckBox PayGiftCountCheckBox;
        internal CheckBox PayGiftComboCheckBox;
        internal CheckBox PayGiftSenderNameCheckBox;
        internal Grid PayGiftSenderLevelWrapPanel;
        internal CheckBox PayGiftSenderLevelCheckBox;
        internal Grid PayGiftSenderTitleWrapPanel;
        internal CheckBox PayGiftSenderTitleCheckBox;
        internal Grid PayGiftSenderRoomTitleWrapPanel;
        internal CheckBox PayGiftSenderRoomTitleCheckBox;
        internal Grid PayGiftSenderNobleTitleWrapPanel;
        internal CheckBox PayGiftSenderNobleTitleCheckBox;
        internal Grid PayGiftPlatformVipWrapPanel;
        internal CheckBox PayGiftPlatformVipCheckBox;
        internal CheckBox PayGiftSendTimeCheckBox;
        internal TextBox PayGiftShowStyleTextBox;
        internal TextBlock PayGiftFormatDisplayTextBlock;
        /// <summary>
        /// Holds only GiftMergeCheckBox.
        /// </summary>
        internal StackPanel FullGiftMergeStackPanel1;
        internal CheckBox GiftMergeCheckBox;
        internal StackPanel FullGiftRulesStackPanel;
        internal CheckBox GiftRuleOnlyShowSelfDefinedVipListCheckBox;
        internal CheckBox GiftRuleShowFreeGiftCheckBox;
        internal CheckBox GiftRuleShowPayGiftCheckBox;
        /// <summary>
        /// Numeric input for decimals from DanmuPro.Controls.NumberTextBox. No handler is attached
        /// here.
        /// </summary>
        internal DanmuPro.Controls.NumberTextBox.DoubleTextBox PayGiftValueTextBox;
        /// <summary>
        /// A TextBlock placed after PayGiftValueTextBox. Nothing here sets its text.
        /// </summary>
        internal TextBlock DefaultCurrencyTextBlock;
        internal WrapPanel GiftRuleRoleFilterWrapPanel;
        internal CheckBox GiftRuleRoleFilterCheckBox;
        internal WrapPanel GiftRuleRoleWrapPanel;
        internal CheckBox GiftRuleHostFilterCheckBox;
        internal CheckBox GiftRuleRoomMgrFilterCheckBox;
        internal CheckBox GiftRuleSuperMgrFilterCheckBox;
        internal CheckBox GiftRuleAudienceFilterCheckBox;
        internal WrapPanel GiftRuleMinPlatformLevelWrapPanelCheck;
        internal CheckBox GiftRuleMinPlatformLevelCheckBox;
        internal WrapPanel GiftRuleMinPlatformLevelWrapPanel;
        internal ComboBox GiftRuleMinPlatformLevelComboBox;

        /// <summary>
        /// Outer ScrollViewer of the join page. Unlike the danmu and gift sections, the join
        /// sections start with the font button; they have no enable checkbox.
        /// </summary>
        internal ScrollViewer FullJoinScrollViewer;
        internal StackPanel FullJoinStackPanel;
        internal Button NormalJoinFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle NormalJoinFontRectangle;
        internal Button NormalJoinFontColorSelectButton;
        internal Grid NormalJoinRoleWrapPanel;
        internal CheckBox NormalJoinRoleCheckBox;
        internal CheckBox NormalJoinNameCheckBox;
        /// <summary>
        /// Grids that appear only on the join page: vehicle and action each wrap one checkbox, like
        /// the other *WrapPanel Grids.
        /// </summary>
        internal Grid NormalJoinVehicleWrapPanel;
        internal CheckBox NormalJoinVehicleCheckBox;
        internal Grid NormalJoinActionWrapPanel;
        internal CheckBox NormalJoinActionCheckBox;
        internal Grid NormalJoinLevelWrapPanel;
        internal CheckBox NormalJoinLevelCheckBox;
        internal Grid NormalJoinTitleWrapPanel;
        internal CheckBox NormalJoinTitleCheckBox;
        internal Grid NormalJoinRoomTitleWrapPanel;
        internal CheckBox NormalJoinRoomTitleCheckBox;
        internal Grid NormalJoinNobleTitleWrapPanel;
        internal CheckBox NormalJoinNobleTitleCheckBox;
        internal Grid NormalJoinPlatformVipWrapPanel;
        internal CheckBox NormalJoinPlatformVipCheckBox;
        internal CheckBox NormalJoinTimeCheckBox;
        internal TextBox NormalJoinShowStyleTextBox;
        internal TextBlock NormalJoinFormatDisplayTextBlock;
        /// <summary>
        /// Short join section: font button, swatch, colour button, role, name and time checkboxes,
        /// show-style TextBox and format TextBlock.
        /// </summary>
        internal StackPanel FullJoinSuperStackPanel;
        internal Button SuperMgrJoinFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle SuperMgrJoinFontRectangle;
        internal Button SuperMgrJoinFontColorSelectButton;
        internal Grid SuperMgrJoinRoleWrapPanel;
        internal CheckBox SuperMgrJoinRoleCheckBox;
        internal CheckBox SuperMgrJoinNameCheckBox;
        internal CheckBox SuperMgrJoinTimeCheckBox;
        internal TextBox SuperMgrJoinShowStyleTextBox;
        internal TextBlock SuperMgrJoinFormatDisplayTextBlock;
        /// <summary>
        /// Join filter rules. They follow the danmu and gift rules layout, without the length,
        /// start-text or word filters.
        /// </summary>
        internal StackPanel FullJoinRulesStackPanel2;
        internal CheckBox JoinRuleOnlyShowSelfDefinedVipListCheckBox;
        internal WrapPanel JoinRuleRoleFilterWrapPanel;
        internal CheckBox JoinRuleRoleFilterCheckBox;
        internal WrapPanel JoinRuleRoleWrapPanel;
        internal CheckBox JoinRuleHostFilterCheckBox;
        internal CheckBox JoinRuleRoomMgrFilterCheckBox;
        internal CheckBox JoinRuleSuperMgrFilterCheckBox;
        internal CheckBox JoinRuleAudienceFilterCheckBox;
        internal WrapPanel JoinRuleMinPlatformLevelWrapPanelCheck;
        internal CheckBox JoinRuleMinPlatformLevelCheckBox;
        internal WrapPanel JoinRuleMinPlatformLevelWrapPanel;
        internal ComboBox JoinRuleMinPlatformLevelComboBox;

        /// <summary>
        /// Outer ScrollViewer of the follow page: one display section and one rules section.
        /// </summary>
        internal ScrollViewer FullFollowScrollViewer;
        internal StackPanel FullFollowStackPanel;
        internal Button FollowFontStyleSetButton;
        internal System.Windows.Shapes.Rectangle FollowFontRectangle;
        internal Button FollowFontColorSelectButton;
        internal Grid FollowRoleWrapPanel;
        internal CheckBox FollowRoleCheckBox;
        internal CheckBox FollowNameCheckBox;
        internal Grid FollowLevelWrapPanel;
        internal CheckBox FollowLevelCheckBox;
        internal Grid FollowTitleWrapPanel;
        internal CheckBox FollowTitleCheckBox;
        internal Grid FollowRoomTitleWrapPanel;
        internal CheckBox FollowRoomTitleCheckBox;
        internal Grid FollowNobleTitleWrapPanel;
        internal CheckBox FollowNobleTitleCheckBox;
        internal Grid FollowPlatformVipWrapPanel;
        internal CheckBox FollowPlatformVipCheckBox;
        internal CheckBox FollowTimeCheckBox;
        internal TextBox FollowShowStyleTextBox;
        internal TextBlock FollowFormatDisplayTextBlock;
        internal StackPanel FullFollowRulesStackPanel;
        internal CheckBox FollowRuleOnlyShowSelfDefinedVipListCheckBox;
        /// <summary>
        /// Unlike the danmu, gift and join pages, this checkbox is added straight to
        /// FullFollowRulesStackPanel, not to a named WrapPanel.
        /// </summary>
        internal CheckBox FollowRuleRoleFilterCheckBox;
        /// <summary>
        /// The four role checkboxes that follow sit in a WrapPanel created in BuildFollowPage and
        /// never stored in a field.
        /// </summary>
        internal CheckBox FollowRuleHostFilterCheckBox;
        internal CheckBox FollowRuleRoomMgrFilterCheckBox;
        internal CheckBox FollowRuleSuperMgrFilterCheckBox;
        internal CheckBox FollowRuleAudienceFilterCheckBox;
        internal WrapPanel FollowRuleMinPlatformLevelWrapPanelCheck;
        internal CheckBox FollowRuleMinPlatformLevelCheckBox;
        internal WrapPanel FollowRuleMinPlatformLevelWrapPanel;
        internal ComboBox FollowRuleMinPlatformLevelComboBox;

        /// <summary>
        /// Outer ScrollViewer of the notice page, with a single section.
        /// </summary>
        internal ScrollViewer FullNoticeScrollViewer;
        internal StackPanel FullNoticeStackPanel;
        internal Button NoticeFontStyleButton;
        internal System.Windows.Shapes.Rectangle NoticeFontColorRectangle;
        internal Button NoticeFontColorButton;
        internal CheckBox NoticeInfoCheckBox;
        internal CheckBox NoticeErrorCheckBox;
        internal CheckBox NoticeWarnCheckBox;

        /// <summary>
        /// Outer ScrollViewer of the sign-in page. No section StackPanel exists here: every sign-in
        /// control is added straight to the page's inner StackPanel.
        /// </summary>
        internal ScrollViewer FullSignInScrollViewer;
        /// <summary>
        /// First child of the sign-in page. The sign-in page has a colour button but no font-style
        /// button.
        /// </summary>
        internal System.Windows.Shapes.Rectangle SignInFontColorRectangle;
        internal Button SignInFontColorButton;
        internal Grid SignInHeadWrapPanel;
        internal CheckBox SignInHeaderCheckBox;
        internal Grid SignInRoleWrapPanel;
        internal CheckBox SignInRoleCheckBox;
        internal CheckBox UserNameCheckBox;
        internal CheckBox UserContentCheckBox;
        internal Grid SignInLevelWrapPanel;
        internal CheckBox UserLevelCheckBox;
        internal Grid SignInRoomTitleWrapPanel;
        internal CheckBox UserRoomTitleCheckBox;
        internal Grid SignInNobleTitleWrapPanel;
        internal CheckBox UserNobelTitleCheckBox;
        internal Grid SignInPlatformVipWrapPanel;
        internal CheckBox PlatformVipCheckBox;
        internal CheckBox SignInTimeCheckBox;
        internal TextBox SignInShowStyleTextBox;
        /// <summary>
        /// Format TextBlock of the sign-in page, kept under this exact spelling.
        /// </summary>
        internal TextBlock SignInFormatDisplayTextBLock;
        internal CheckBox SignInOnlyVipCheckBox;
        /// <summary>
        /// Holds only SignInRoleFilterCheckBox. The four role checkboxes go into an unnamed
        /// WrapPanel.
        /// </summary>
        internal WrapPanel SignInRoleFilterWrapPanel_1;
        internal CheckBox SignInRoleFilterCheckBox;
        internal CheckBox SignInAnchorFilterCheckBox;
        internal CheckBox SignInManagerFilterCheckBox;
        internal CheckBox SignInSuperFilterCheckBox;
        internal CheckBox SignInAudiFilterCheckBox;
        internal WrapPanel SignInMinPlatformLevelWrapPanelCheck;
        internal CheckBox SignInLevelLimitCheckBox;
        internal WrapPanel SignInMinPlatformLevelWrapPanel;
        /// <summary>
        /// Created with plain Add, so no SelectionChanged handler is attached here, unlike the
        /// other min-level ComboBoxes.
        /// </summary>
        internal ComboBox SignInMinPlatformLevelComboBox;

        /// <summary>
        /// Direct child of the root Grid. Its first child is a back button, stored only in a local
        /// variable, and its second is FullStyleScrollViewer.
        /// </summary>
        internal StackPanel FullStyleStackPanel;
        /// <summary>
        /// Its MaxHeight is set by the root SizeChanged handler in BuildStylePanel, not by layout
        /// alone.
        /// </summary>
        internal ScrollViewer FullStyleScrollViewer;
        internal StackPanel FullStyleSizeStackPanel;
        /// <summary>
        /// BuildStylePanel sets no Minimum or Maximum on this slider; a new WPF Slider starts with
        /// a range of 0 to 10 and a value of 0.
        /// </summary>
        internal Slider DanmuListLinesSlider;
        internal TextBlock DanmuListLinesTextBlock;
        internal Slider DanmuListWidthSlider;
        internal TextBlock DanmuListWidthTextBlock;
        /// <summary>
        /// Left and top position inputs. They are added with plain Add, so no handler is attached
        /// here.
        /// </summary>
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListPositionLeftTextBox;
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListPositionTopTextBox;
        internal Button DanmuListPositionSelectButton;
        /// <summary>
        /// This and DanmuListDisappearModeRadioButton share a parent and have no GroupName. WPF
        /// therefore groups them, and checking one unchecks the other.
        /// </summary>
        internal RadioButton DanmuListStayModeRadioButton;
        internal RadioButton DanmuListDisappearModeRadioButton;
        /// <summary>
        /// Added after both mode radio buttons. It has no handler attached here.
        /// </summary>
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListStayTimeTextBox;
        internal StackPanel FullStyleFontStackPanel;
        internal Button DanmuListFontSelectButton;
        internal StackPanel FullStyleBackgroundStackPanel;
        internal CheckBox DanmuListBackgroundCheckBox;
        internal System.Windows.Shapes.Rectangle DanmuListBackgroundRectangle;
        internal Button DanmuListBackgroundColorSelectButton;
        /// <summary>
        /// Third slider sharing SurfaceSlider_ValueChanged with the lines and width sliders.
        /// </summary>
        internal Slider DanmuListBackgroundOpacitySlider;
        internal TextBlock DanmuListBackgroundOpacityTextBlock;
        internal StackPanel FullStyleShowStackPanel;
        /// <summary>
        /// The three show checkboxes share StyleCheckBox_Click with DanmuListBackgroundCheckBox.
        /// </summary>
        internal CheckBox ShowInGameCheckBox;
        internal CheckBox ShowInOBSCheckBox;
        internal CheckBox ShowCutoffRuleCheckBox;

        /// <summary>
        /// Replaces Content with a new root Grid and fills it section by section.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            KeyDown += OnKeyDown;

            var root = new Grid();
            Content = root;

            BuildFunctionPanel(root);
            BuildInfoPage(root);
            BuildDanmuPage(root);
            BuildGiftPage(root);
            BuildJoinPage(root);
            BuildFollowPage(root);
            BuildNoticePage(root);
            BuildSignInPage(root);
            BuildStylePanel(root);
        }

        /// <summary>
        /// Fills the function section: switch button, then the menu list ending with AddMenuButton.
        /// </summary>
        private void BuildFunctionPanel(Panel root)
        {
            FullFunctionStackPanel = Add(root, new StackPanel());
            SwitchToStyleSetButton = AddButton(FullFunctionStackPanel, SwitchToStyleSetButton_Click);
            FunctionListPanel = Add(FullFunctionStackPanel, new WrapPanel());
            InfoMenu = Add(FunctionListPanel, new ReadSubMenu());
            DanmuMenu = Add(FunctionListPanel, new ReadSubMenu());
            GiftMenu = Add(FunctionListPanel, new ReadSubMenu());
            JoinMenu = Add(FunctionListPanel, new ReadSubMenu());
            FollowMenu = Add(FunctionListPanel, new ReadSubMenu());
            NoticeMenu = Add(FunctionListPanel, new ReadSubMenu());
            SignInMenu = Add(FunctionListPanel, new ReadSubMenu());
            // Wired to AddMenuButton_Click, whose behaviour is defined outside these build
            // methods.
            AddMenuButton = AddButton(FunctionListPanel, AddMenuButton_Click);
        }

        /// <summary>
        /// Builds the info page as four stacked sections inside one scrollable StackPanel.
        /// </summary>
        private void BuildInfoPage(Panel root)
        {
            // AddScrollPage assigns the field through out, adds the ScrollViewer to root, and
            // returns the inner StackPanel, which later calls fill.
            var page = AddScrollPage(root, out FullInfoScrollViewer);

            FullRoomInfoStackPanel = Add(page, new StackPanel());
            InfoFontStyleSetButton = AddButton(FullRoomInfoStackPanel, InfoFontStyleSetButton_Click);
            InfoFontColorStyleRectangle = AddRectangle(FullRoomInfoStackPanel);
            InfoFontColorSetButton = AddButton(FullRoomInfoStackPanel, InfoFontColorSetButton_Click);
            InfoWarnColorStyleRectangle = AddRectangle(FullRoomInfoStackPanel);
            // Both colour buttons share InfoFontColorSetButton_Click, so the handler gets either
            // button as sender.
            InfoWarnColorSetButton = AddButton(FullRoomInfoStackPanel, InfoFontColorSetButton_Click);
            // Every info-page CheckBox, 24 in all across the four sections, shares
            // InfoCheckBox_Click.
            RoomInfoCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoGiftCountShowDetailsCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoAudienceCountCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoFollowCountCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoGiftCountCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoGuardCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoNobleCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoFansCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);
            RoomInfoOtherCheckBox = AddCheckBox(FullRoomInfoStackPanel, InfoCheckBox_Click);

            // Each section is added to the inner page StackPanel, not to root, so all four scroll
            // together.
            FullOBSInfoStackPanel = Add(page, new StackPanel());
            OBSInfoCheckBox = AddCheckBox(FullOBSInfoStackPanel, InfoCheckBox_Click);
            OBSInfoFrameCheckBox = AddCheckBox(FullOBSInfoStackPanel, InfoCheckBox_Click);
            OBSInfoFPSCheckBox = AddCheckBox(FullOBSInfoStackPanel, InfoCheckBox_Click);
            OBSInfoKBPSCheckBox = AddCheckBox(FullOBSInfoStackPanel, InfoCheckBox_Click);

            FullPCInfoStackPanel = Add(page, new StackPanel());
            PCInfoCheckBox = AddCheckBox(FullPCInfoStackPanel, InfoCheckBox_Click);
            PCInfoCpuPersentCheckBox = AddCheckBox(FullPCInfoStackPanel, InfoCheckBox_Click);
            PCInfoMemoryPersentCheckBox = AddCheckBox(FullPCInfoStackPanel, InfoCheckBox_Click);

            FullCalabashInfoStackPanel = Add(page, new StackPanel());
            CalabashInfoCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoStartingDurationCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoCurrentTimeCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoDanmuCountCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoSpeakerCountCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoGiftCountCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoNewFollowCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
            CalabashInfoHostRankCheckBox = AddCheckBox(FullCalabashInfoStackPanel, InfoCheckBox_Click);
        }

        /// <summary>
        /// Builds the danmu page: four role sections with the same control order, then the rules
        /// section.
        /// </summary>
        private void BuildDanmuPage(Panel root)
        {
            var page = AddScrollPage(root, out FullDanmuScrollViewer);

            FullDanmuNormalStackPanel = Add(page, new StackPanel());
            // Every CheckBox on the danmu page shares DanmuCheckBox_Click, whether it is a section
            // toggle, a field toggle or a filter rule.
            AudienceDanmuCheckBox = AddCheckBox(FullDanmuNormalStackPanel, DanmuCheckBox_Click);
            // All four font buttons share DanmuFontStyleSetButton_Click, and all four colour
            // buttons share DanmuColorSelectButton_Click.
            AudienceDanmuFontStyleSetButton = AddButton(FullDanmuNormalStackPanel, DanmuFontStyleSetButton_Click);
            AudienceFontRectangle = AddRectangle(FullDanmuNormalStackPanel);
            AudienceFontColorSelectButton = AddButton(FullDanmuNormalStackPanel, DanmuColorSelectButton_Click);
            // The Grid is added to the section first, then the checkbox inside it. The Grid
            // therefore takes the checkbox's place in the section's vertical order.
            AudienceRoleWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudienceRoleCheckBox = AddCheckBox(AudienceRoleWrapPanel, DanmuCheckBox_Click);
            AudienceNameCheckBox = AddCheckBox(FullDanmuNormalStackPanel, DanmuCheckBox_Click);
            AudienceDanmuContentCheckBox = AddCheckBox(FullDanmuNormalStackPanel, DanmuCheckBox_Click);
            AudienceLevelWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudienceLevelCheckBox = AddCheckBox(AudienceLevelWrapPanel, DanmuCheckBox_Click);
            AudienceHeadWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudienceHeadCheckBox = AddCheckBox(AudienceHeadWrapPanel, DanmuCheckBox_Click);
            AudienceRoomTitleWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudienceRoomTitleCheckBox = AddCheckBox(AudienceRoomTitleWrapPanel, DanmuCheckBox_Click);
            AudienceNobleTitleWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudienceNobleTitleCheckBox = AddCheckBox(AudienceNobleTitleWrapPanel, DanmuCheckBox_Click);
            AudiencePlatformWrapPanel = Add(FullDanmuNormalStackPanel, new Grid());
            AudiencePlatformVipCheckBox = AddCheckBox(AudiencePlatformWrapPanel, DanmuCheckBox_Click);
            AudienceDanmuTimeCheckBox = AddCheckBox(FullDanmuNormalStackPanel, DanmuCheckBox_Click);
            // TextChanged fires on every edit and also when code assigns Text, so
            // DanmuTextBox_TextChanged runs during any programmatic fill too.
            AudienceDanmuShowStyleTextBox = AddTextBox(FullDanmuNormalStackPanel, DanmuTextBox_TextChanged);
            AudienceDanmuFormatDisplayTextBlock = Add(FullDanmuNormalStackPanel, new TextBlock());

            FullDanmuHostStackPanel = Add(page, new StackPanel());
            HostDanmuCheckBox = AddCheckBox(FullDanmuHostStackPanel, DanmuCheckBox_Click);
            HostDanmuFontStyleSetButton = AddButton(FullDanmuHostStackPanel, DanmuFontStyleSetButton_Click);
            HostFontRectangle = AddRectangle(FullDanmuHostStackPanel);
            HostFontColorSelectButton = AddButton(FullDanmuHostStackPanel, DanmuColorSelectButton_Click);
            HostRoleWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostRoleCheckBox = AddCheckBox(HostRoleWrapPanel, DanmuCheckBox_Click);
            HostNameCheckBox = AddCheckBox(FullDanmuHostStackPanel, DanmuCheckBox_Click);
            HostDanmuContentCheckBox = AddCheckBox(FullDanmuHostStackPanel, DanmuCheckBox_Click);
            HostLevelWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostLevelCheckBox = AddCheckBox(HostLevelWrapPanel, DanmuCheckBox_Click);
            HostHeadWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostHeadCheckBox = AddCheckBox(HostHeadWrapPanel, DanmuCheckBox_Click);
            HostRoomTitleWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostRoomTitleCheckBox = AddCheckBox(HostRoomTitleWrapPanel, DanmuCheckBox_Click);
            HostNobleTitleWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostNobleTitleCheckBox = AddCheckBox(HostNobleTitleWrapPanel, DanmuCheckBox_Click);
            HostPlatformWrapPanel = Add(FullDanmuHostStackPanel, new Grid());
            HostPlatformVipCheckBox = AddCheckBox(HostPlatformWrapPanel, DanmuCheckBox_Click);
            HostDanmuTimeCheckBox = AddCheckBox(FullDanmuHostStackPanel, DanmuCheckBox_Click);
            HostDanmuShowStyleTextBox = AddTextBox(FullDanmuHostStackPanel, DanmuTextBox_TextChanged);
            HostDanmuFormatDisplayTextBlock = Add(FullDanmuHostStackPanel, new TextBlock());

            FullDanmuSuperMgrStackPanel = Add(page, new StackPanel());
            SuperMgrDanmuCheckBox = AddCheckBox(FullDanmuSuperMgrStackPanel, DanmuCheckBox_Click);
            SuperMgrDanmuFontStyleSetButton = AddButton(FullDanmuSuperMgrStackPanel, DanmuFontStyleSetButton_Click);
            SuperMgrFontRectangle = AddRectangle(FullDanmuSuperMgrStackPanel);
            SuperMgrFontColorSelectButton = AddButton(FullDanmuSuperMgrStackPanel, DanmuColorSelectButton_Click);
            // The super-manager section uses only the role and head Grids.
            SuperMgrRoleWrapPanel = Add(FullDanmuSuperMgrStackPanel, new Grid());
            SuperMgrRoleCheckBox = AddCheckBox(SuperMgrRoleWrapPanel, DanmuCheckBox_Click);
            SuperMgrNameCheckBox = AddCheckBox(FullDanmuSuperMgrStackPanel, DanmuCheckBox_Click);
            SuperMgrDanmuContentCheckBox = AddCheckBox(FullDanmuSuperMgrStackPanel, DanmuCheckBox_Click);
            SuperMgrHeadWrapPanel = Add(FullDanmuSuperMgrStackPanel, new Grid());
            SuperMgrHeadCheckBox = AddCheckBox(SuperMgrHeadWrapPanel, DanmuCheckBox_Click);
            SuperMgrDanmuTimeCheckBox = AddCheckBox(FullDanmuSuperMgrStackPanel, DanmuCheckBox_Click);
            SuperMgrDanmuShowStyleTextBox = AddTextBox(FullDanmuSuperMgrStackPanel, DanmuTextBox_TextChanged);
            SuperMgrDanmuFormatDisplayTextBlock = Add(FullDanmuSuperMgrStackPanel, new TextBlock());

            FullDanmuRoomMgrStackPanel = Add(page, new StackPanel());
            RoomMgrDanmuCheckBox = AddCheckBox(FullDanmuRoomMgrStackPanel, DanmuCheckBox_Click);
            RoomMgrDanmuFontStyleSetButton = AddButton(FullDanmuRoomMgrStackPanel, DanmuFontStyleSetButton_Click);
            RoomMgrFontRectangle = AddRectangle(FullDanmuRoomMgrStackPanel);
            RoomMgrFontColorSelectButton = AddButton(FullDanmuRoomMgrStackPanel, DanmuColorSelectButton_Click);
            RoomMgrRoleWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrRoleCheckBox = AddCheckBox(RoomMgrRoleWrapPanel, DanmuCheckBox_Click);
            RoomMgrNameCheckBox = AddCheckBox(FullDanmuRoomMgrStackPanel, DanmuCheckBox_Click);
            RoomMgrDanmuContentCheckBox = AddCheckBox(FullDanmuRoomMgrStackPanel, DanmuCheckBox_Click);
            RoomMgrLevelWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrLevelCheckBox = AddCheckBox(RoomMgrLevelWrapPanel, DanmuCheckBox_Click);
            RoomMgrHeadWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrHeadCheckBox = AddCheckBox(RoomMgrHeadWrapPanel, DanmuCheckBox_Click);
            RoomMgrRoomTitleWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrRoomTitleCheckBox = AddCheckBox(RoomMgrRoomTitleWrapPanel, DanmuCheckBox_Click);
            RoomMgrNobleTitleWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrNobleTitleCheckBox = AddCheckBox(RoomMgrNobleTitleWrapPanel, DanmuCheckBox_Click);
            RoomMgrPlatformWrapPanel = Add(FullDanmuRoomMgrStackPanel, new Grid());
            RoomMgrPlatformVipCheckBox = AddCheckBox(RoomMgrPlatformWrapPanel, DanmuCheckBox_Click);
            RoomMgrDanmuTimeCheckBox = AddCheckBox(FullDanmuRoomMgrStackPanel, DanmuCheckBox_Click);
            RoomMgrDanmuShowStyleTextBlock = AddTextBox(FullDanmuRoomMgrStackPanel, DanmuTextBox_TextChanged);
            RoomMgrDanmuFormatDisplayTextBlock = Add(FullDanmuRoomMgrStackPanel, new TextBlock());

            // The rules section is the last child of the page StackPanel, below all four role
            // sections.
            FullDanmuRulesStackPanel = Add(page, new StackPanel());
            DanmuRuleOnlyShowSelfDefinedVipListCheckBox = AddCheckBox(FullDanmuRulesStackPanel, DanmuCheckBox_Click);
            DanmuRuleOnlyShowDanmuLengthCheckBox = AddCheckBox(FullDanmuRulesStackPanel, DanmuCheckBox_Click);
            // Created with plain Add, so no handler is attached here.
            DanmuLengthTextBox = Add(FullDanmuRulesStackPanel, new DanmuPro.Controls.NumberTextBox.IntTextBox());
            DanmuRuleOnlyShowDanmuStartCheckBox = AddCheckBox(FullDanmuRulesStackPanel, DanmuCheckBox_Click);
            // Shares DanmuTextBox_TextChanged with the four show-style boxes and
            // DanmuRuleFilterWordsTextBox: six TextBoxes in all.
            DanmuStartTextBox = AddTextBox(FullDanmuRulesStackPanel, DanmuTextBox_TextChanged);
            DanmuRuleRoleFilterWrapPanel = Add(FullDanmuRulesStackPanel, new WrapPanel());
            DanmuRuleRoleFilterCheckBox = AddCheckBox(DanmuRuleRoleFilterWrapPanel, DanmuCheckBox_Click);
            // The four role checkboxes below go into this panel, which is separate from the
            // toggle's panel.
            DanmuRuleRoleWrapPanel = Add(FullDanmuRulesStackPanel, new WrapPanel());
            DanmuRuleHostFilterCheckBox = AddCheckBox(DanmuRuleRoleWrapPanel, DanmuCheckBox_Click);
            DanmuRuleRoomMgrFilterCheckBox = AddCheckBox(DanmuRuleRoleWrapPanel, DanmuCheckBox_Click);
            DanmuRuleSuperMgrFilterCheckBox = AddCheckBox(DanmuRuleRoleWrapPanel, DanmuCheckBox_Click);
            DanmuAudienceFilterCheckBox = AddCheckBox(DanmuRuleRoleWrapPanel, DanmuCheckBox_Click);
            DanmuRuleMinPlatformLevelWrapPanelCheck = Add(FullDanmuRulesStackPanel, new WrapPanel());
            DanmuRuleMinPlatformLevelCheckBox = AddCheckBox(DanmuRuleMinPlatformLevelWrapPanelCheck, DanmuCheckBox_Click);
            DanmuRuleMinPlatformLevelWrapPanel = Add(FullDanmuRulesStackPanel, new WrapPanel());
            // SelectionChanged also fires for selection changes made from code, not only from the
            // user.
            DanmuRuleMinPlatformLevelComboBox = AddComboBox(DanmuRuleMinPlatformLevelWrapPanel, ComboBox_SelectionChanged);
            DanmuRuleFilterWordsCheckBox = AddCheckBox(FullDanmuRulesStackPanel, DanmuCheckBox_Click);
            // Import and export share ImportAndExportButton_Click, so that handler must tell them
            // apart by sender.
            FilterWordsImportButton = AddButton(FullDanmuRulesStackPanel, ImportAndExportButton_Click);
            FilterWordsExportButton = AddButton(FullDanmuRulesStackPanel, ImportAndExportButton_Click);
            DanmuRuleFilterWordsTextBox = AddTextBox(FullDanmuRulesStackPanel, DanmuTextBox_TextChanged);
        }

        /// <summary>
        /// Builds the gift page: free-gift and paid-gift sections of the same shape, then merge and
        /// rules.
        /// </summary>
        private void BuildGiftPage(Panel root)
        {
            var page = AddScrollPage(root, out FullGiftScrollViewer);

            FullFreeGiftStackPanel = Add(page, new StackPanel());
            // Every CheckBox on the gift page shares GiftCheckBox_Click.
            FullFreeGiftCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            // Both font buttons share GiftFontStyleSetButton_Click, and both colour buttons share
            // GiftColorSelectButton_Click.
            FreeGiftFontStyleSetButton = AddButton(FullFreeGiftStackPanel, GiftFontStyleSetButton_Click);
            FreeGiftFontRectangle = AddRectangle(FullFreeGiftStackPanel);
            FreeGiftFontColorSelectButton = AddButton(FullFreeGiftStackPanel, GiftColorSelectButton_Click);
            FreeGiftNameCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            FreeGiftCountCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            FreeGiftComboCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            FreeGiftSenderNameCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            FreeGiftSenderLevelWrapPanel = Add(FullFreeGiftStackPanel, new Grid());
            FreeGiftSenderLevelCheckBox = AddCheckBox(FreeGiftSenderLevelWrapPanel, GiftCheckBox_Click);
            FreeGiftSenderTitleWrapPanel = Add(FullFreeGiftStackPanel, new Grid());
            FreeGiftSenderTitleCheckBox = AddCheckBox(FreeGiftSenderTitleWrapPanel, GiftCheckBox_Click);
            FreeGiftSenderRoomTitleWrapPanel = Add(FullFreeGiftStackPanel, new Grid());
            FreeGiftSenderRoomTitleCheckBox = AddCheckBox(FreeGiftSenderRoomTitleWrapPanel, GiftCheckBox_Click);
            FreeGiftSenderNobleTitleWrapPanel = Add(FullFreeGiftStackPanel, new Grid());
            FreeGiftSenderNobleTitleCheckBox = AddCheckBox(FreeGiftSenderNobleTitleWrapPanel, GiftCheckBox_Click);
            FreeGiftPlatformVipWrapPanel = Add(FullFreeGiftStackPanel, new Grid());
            FreeGiftPlatformVipCheckBox = AddCheckBox(FreeGiftPlatformVipWrapPanel, GiftCheckBox_Click);
            FreeGiftSendTimeCheckBox = AddCheckBox(FullFreeGiftStackPanel, GiftCheckBox_Click);
            // Both gift show-style TextBoxes share GiftTextBox_TextChanged.
            FreeGiftShowStyleTextBox = AddTextBox(FullFreeGiftStackPanel, GiftTextBox_TextChanged);
            FreeGiftFormatDisplayTextBlock = Add(FullFreeGiftStackPanel, new TextBlock());

            FullPayGiftStackPanel = Add(page, new StackPanel());
            FullPayGiftCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftFontStyleSetButton = AddButton(FullPayGiftStackPanel, GiftFontStyleSetButton_Click);
            PayGiftFontRectangle = AddRectangle(FullPayGiftStackPanel);
            PayGiftFontColorSelectButton = AddButton(FullPayGiftStackPanel, GiftColorSelectButton_Click);
            PayGiftNameCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftCountCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftComboCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftSenderNameCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftSenderLevelWrapPanel = Add(FullPayGiftStackPanel, new Grid());
            PayGiftSenderLevelCheckBox = AddCheckBox(PayGiftSenderLevelWrapPanel, GiftCheckBox_Click);
            PayGiftSenderTitleWrapPanel = Add(FullPayGiftStackPanel, new Grid());
            PayGiftSenderTitleCheckBox = AddCheckBox(PayGiftSenderTitleWrapPanel, GiftCheckBox_Click);
            PayGiftSenderRoomTitleWrapPanel = Add(FullPayGiftStackPanel, new Grid());
            PayGiftSenderRoomTitleCheckBox = AddCheckBox(PayGiftSenderRoomTitleWrapPanel, GiftCheckBox_Click);
            PayGiftSenderNobleTitleWrapPanel = Add(FullPayGiftStackPanel, new Grid());
            PayGiftSenderNobleTitleCheckBox = AddCheckBox(PayGiftSenderNobleTitleWrapPanel, GiftCheckBox_Click);
            PayGiftPlatformVipWrapPanel = Add(FullPayGiftStackPanel, new Grid());
            PayGiftPlatformVipCheckBox = AddCheckBox(PayGiftPlatformVipWrapPanel, GiftCheckBox_Click);
            PayGiftSendTimeCheckBox = AddCheckBox(FullPayGiftStackPanel, GiftCheckBox_Click);
            PayGiftShowStyleTextBox = AddTextBox(FullPayGiftStackPanel, GiftTextBox_TextChanged);
            PayGiftFormatDisplayTextBlock = Add(FullPayGiftStackPanel, new TextBlock());

            // A section whose only content is one checkbox.
            FullGiftMergeStackPanel1 = Add(page, new StackPanel());
            GiftMergeCheckBox = AddCheckBox(FullGiftMergeStackPanel1, GiftCheckBox_Click);

            FullGiftRulesStackPanel = Add(page, new StackPanel());
            GiftRuleOnlyShowSelfDefinedVipListCheckBox = AddCheckBox(FullGiftRulesStackPanel, GiftCheckBox_Click);
            GiftRuleShowFreeGiftCheckBox = AddCheckBox(FullGiftRulesStackPanel, GiftCheckBox_Click);
            GiftRuleShowPayGiftCheckBox = AddCheckBox(FullGiftRulesStackPanel, GiftCheckBox_Click);
            // Added with plain Add, so it has no handler here.
            PayGiftValueTextBox = Add(FullGiftRulesStackPanel, new DanmuPro.Controls.NumberTextBox.DoubleTextBox());
            // Placed directly after the value box in the rules StackPanel.
            DefaultCurrencyTextBlock = Add(FullGiftRulesStackPanel, new TextBlock());
            GiftRuleRoleFilterWrapPanel = Add(FullGiftRulesStackPanel, new WrapPanel());
            GiftRuleRoleFilterCheckBox = AddCheckBox(GiftRuleRoleFilterWrapPanel, GiftCheckBox_Click);
            GiftRuleRoleWrapPanel = Add(FullGiftRulesStackPanel, new WrapPanel());
            GiftRuleHostFilterCheckBox = AddCheckBox(GiftRuleRoleWrapPanel, GiftCheckBox_Click);
            GiftRuleRoomMgrFilterCheckBox = AddCheckBox(GiftRuleRoleWrapPanel, GiftCheckBox_Click);
            GiftRuleSuperMgrFilterCheckBox = AddCheckBox(GiftRuleRoleWrapPanel, GiftCheckBox_Click);
            GiftRuleAudienceFilterCheckBox = AddCheckBox(GiftRuleRoleWrapPanel, GiftCheckBox_Click);
            GiftRuleMinPlatformLevelWrapPanelCheck = Add(FullGiftRulesStackPanel, new WrapPanel());
            GiftRuleMinPlatformLevelCheckBox = AddCheckBox(GiftRuleMinPlatformLevelWrapPanelCheck, GiftCheckBox_Click);
            GiftRuleMinPlatformLevelWrapPanel = Add(FullGiftRulesStackPanel, new WrapPanel());
            // Shares ComboBox_SelectionChanged with the danmu, join and follow min-level boxes.
            GiftRuleMinPlatformLevelComboBox = AddComboBox(GiftRuleMinPlatformLevelWrapPanel, ComboBox_SelectionChanged);
        }

        /// <summary>
        /// Builds the join page: a normal section, a short super-manager section, then rules.
        /// </summary>
        private void BuildJoinPage(Panel root)
        {
            var page = AddScrollPage(root, out FullJoinScrollViewer);

            FullJoinStackPanel = Add(page, new StackPanel());
            // The normal join section starts with the font button, since the join page has no
            // enable checkbox.
            NormalJoinFontStyleSetButton = AddButton(FullJoinStackPanel, JoinFontStyleSetButton_Click);
            NormalJoinFontRectangle = AddRectangle(FullJoinStackPanel);
            NormalJoinFontColorSelectButton = AddButton(FullJoinStackPanel, JoinColorSelectButton_Click);
            NormalJoinRoleWrapPanel = Add(FullJoinStackPanel, new Grid());
            // Every CheckBox on the join page shares JoinCheckBox_Click.
            NormalJoinRoleCheckBox = AddCheckBox(NormalJoinRoleWrapPanel, JoinCheckBox_Click);
            NormalJoinNameCheckBox = AddCheckBox(FullJoinStackPanel, JoinCheckBox_Click);
            NormalJoinVehicleWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinVehicleCheckBox = AddCheckBox(NormalJoinVehicleWrapPanel, JoinCheckBox_Click);
            NormalJoinActionWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinActionCheckBox = AddCheckBox(NormalJoinActionWrapPanel, JoinCheckBox_Click);
            NormalJoinLevelWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinLevelCheckBox = AddCheckBox(NormalJoinLevelWrapPanel, JoinCheckBox_Click);
            NormalJoinTitleWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinTitleCheckBox = AddCheckBox(NormalJoinTitleWrapPanel, JoinCheckBox_Click);
            NormalJoinRoomTitleWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinRoomTitleCheckBox = AddCheckBox(NormalJoinRoomTitleWrapPanel, JoinCheckBox_Click);
            NormalJoinNobleTitleWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinNobleTitleCheckBox = AddCheckBox(NormalJoinNobleTitleWrapPanel, JoinCheckBox_Click);
            NormalJoinPlatformVipWrapPanel = Add(FullJoinStackPanel, new Grid());
            NormalJoinPlatformVipCheckBox = AddCheckBox(NormalJoinPlatformVipWrapPanel, JoinCheckBox_Click);
            NormalJoinTimeCheckBox = AddCheckBox(FullJoinStackPanel, JoinCheckBox_Click);
            // Both join show-style TextBoxes share JoinTextBox_TextChanged.
            NormalJoinShowStyleTextBox = AddTextBox(FullJoinStackPanel, JoinTextBox_TextChanged);
            NormalJoinFormatDisplayTextBlock = Add(FullJoinStackPanel, new TextBlock());

            FullJoinSuperStackPanel = Add(page, new StackPanel());
            // Shares JoinFontStyleSetButton_Click with the normal section; its colour button
            // likewise shares JoinColorSelectButton_Click.
            SuperMgrJoinFontStyleSetButton = AddButton(FullJoinSuperStackPanel, JoinFontStyleSetButton_Click);
            SuperMgrJoinFontRectangle = AddRectangle(FullJoinSuperStackPanel);
            SuperMgrJoinFontColorSelectButton = AddButton(FullJoinSuperStackPanel, JoinColorSelectButton_Click);
            SuperMgrJoinRoleWrapPanel = Add(FullJoinSuperStackPanel, new Grid());
            SuperMgrJoinRoleCheckBox = AddCheckBox(SuperMgrJoinRoleWrapPanel, JoinCheckBox_Click);
            SuperMgrJoinNameCheckBox = AddCheckBox(FullJoinSuperStackPanel, JoinCheckBox_Click);
            SuperMgrJoinTimeCheckBox = AddCheckBox(FullJoinSuperStackPanel, JoinCheckBox_Click);
            SuperMgrJoinShowStyleTextBox = AddTextBox(FullJoinSuperStackPanel, JoinTextBox_TextChanged);
            SuperMgrJoinFormatDisplayTextBlock = Add(FullJoinSuperStackPanel, new TextBlock());

            // Rules come last on the join page, with role filters and a min-level pair of panels
            // like the danmu and gift pages.
            FullJoinRulesStackPanel2 = Add(page, new StackPanel());
            JoinRuleOnlyShowSelfDefinedVipListCheckBox = AddCheckBox(FullJoinRulesStackPanel2, JoinCheckBox_Click);
            JoinRuleRoleFilterWrapPanel = Add(FullJoinRulesStackPanel2, new WrapPanel());
            JoinRuleRoleFilterCheckBox = AddCheckBox(JoinRuleRoleFilterWrapPanel, JoinCheckBox_Click);
            JoinRuleRoleWrapPanel = Add(FullJoinRulesStackPanel2, new WrapPanel());
            JoinRuleHostFilterCheckBox = AddCheckBox(JoinRuleRoleWrapPanel, JoinCheckBox_Click);
            JoinRuleRoomMgrFilterCheckBox = AddCheckBox(JoinRuleRoleWrapPanel, JoinCheckBox_Click);
            JoinRuleSuperMgrFilterCheckBox = AddCheckBox(JoinRuleRoleWrapPanel, JoinCheckBox_Click);
            JoinRuleAudienceFilterCheckBox = AddCheckBox(JoinRuleRoleWrapPanel, JoinCheckBox_Click);
            JoinRuleMinPlatformLevelWrapPanelCheck = Add(FullJoinRulesStackPanel2, new WrapPanel());
            JoinRuleMinPlatformLevelCheckBox = AddCheckBox(JoinRuleMinPlatformLevelWrapPanelCheck, JoinCheckBox_Click);
            JoinRuleMinPlatformLevelWrapPanel = Add(FullJoinRulesStackPanel2, new WrapPanel());
            // Shares ComboBox_SelectionChanged with the other rule pages.
            JoinRuleMinPlatformLevelComboBox = AddComboBox(JoinRuleMinPlatformLevelWrapPanel, ComboBox_SelectionChanged);
        }

        /// <summary>
        /// Builds the follow page: one display section, then rules.
        /// </summary>
        private void BuildFollowPage(Panel root)
        {
            var page = AddScrollPage(root, out FullFollowScrollViewer);

            FullFollowStackPanel = Add(page, new StackPanel());
            FollowFontStyleSetButton = AddButton(FullFollowStackPanel, FollowFontStyleSetButton_Click);
            FollowFontRectangle = AddRectangle(FullFollowStackPanel);
            FollowFontColorSelectButton = AddButton(FullFollowStackPanel, FollowColorSelectButton_Click);
            FollowRoleWrapPanel = Add(FullFollowStackPanel, new Grid());
            // Every CheckBox on the follow page shares FollowCheckBox_Click.
            FollowRoleCheckBox = AddCheckBox(FollowRoleWrapPanel, FollowCheckBox_Click);
            FollowNameCheckBox = AddCheckBox(FullFollowStackPanel, FollowCheckBox_Click);
            FollowLevelWrapPanel = Add(FullFollowStackPanel, new Grid());
            FollowLevelCheckBox = AddCheckBox(FollowLevelWrapPanel, FollowCheckBox_Click);
            FollowTitleWrapPanel = Add(FullFollowStackPanel, new Grid());
            FollowTitleCheckBox = AddCheckBox(FollowTitleWrapPanel, FollowCheckBox_Click);
            FollowRoomTitleWrapPanel = Add(FullFollowStackPanel, new Grid());
            FollowRoomTitleCheckBox = AddCheckBox(FollowRoomTitleWrapPanel, FollowCheckBox_Click);
            FollowNobleTitleWrapPanel = Add(FullFollowStackPanel, new Grid());
            FollowNobleTitleCheckBox = AddCheckBox(FollowNobleTitleWrapPanel, FollowCheckBox_Click);
            FollowPlatformVipWrapPanel = Add(FullFollowStackPanel, new Grid());
            FollowPlatformVipCheckBox = AddCheckBox(FollowPlatformVipWrapPanel, FollowCheckBox_Click);
            FollowTimeCheckBox = AddCheckBox(FullFollowStackPanel, FollowCheckBox_Click);
            FollowShowStyleTextBox = AddTextBox(FullFollowStackPanel, FollowTextBox_TextChanged);
            FollowFormatDisplayTextBlock = Add(FullFollowStackPanel, new TextBlock());

            FullFollowRulesStackPanel = Add(page, new StackPanel());
            FollowRuleOnlyShowSelfDefinedVipListCheckBox = AddCheckBox(FullFollowRulesStackPanel, FollowCheckBox_Click);
            // Added straight to the rules StackPanel, without a holder panel.
            FollowRuleRoleFilterCheckBox = AddCheckBox(FullFollowRulesStackPanel, FollowCheckBox_Click);
            // Local only. The four role checkboxes inside it are reachable by field, but the panel
            // itself is not.
            var followRolePanel = Add(FullFollowRulesStackPanel, new WrapPanel());
            FollowRuleHostFilterCheckBox = AddCheckBox(followRolePanel, FollowCheckBox_Click);
            FollowRuleRoomMgrFilterCheckBox = AddCheckBox(followRolePanel, FollowCheckBox_Click);
            FollowRuleSuperMgrFilterCheckBox = AddCheckBox(followRolePanel, FollowCheckBox_Click);
            FollowRuleAudienceFilterCheckBox = AddCheckBox(followRolePanel, FollowCheckBox_Click);
            FollowRuleMinPlatformLevelWrapPanelCheck = Add(FullFollowRulesStackPanel, new WrapPanel());
            FollowRuleMinPlatformLevelCheckBox = AddCheckBox(FollowRuleMinPlatformLevelWrapPanelCheck, FollowCheckBox_Click);
            FollowRuleMinPlatformLevelWrapPanel = Add(FullFollowRulesStackPanel, new WrapPanel());
            // Shares ComboBox_SelectionChanged with the danmu, gift and join min-level boxes.
            FollowRuleMinPlatformLevelComboBox = AddComboBox(FollowRuleMinPlatformLevelWrapPanel, ComboBox_SelectionChanged);
        }

        /// <summary>
        /// Builds the single-section notice page.
        /// </summary>
        private void BuildNoticePage(Panel root)
        {
            var page = AddScrollPage(root, out FullNoticeScrollViewer);

            FullNoticeStackPanel = Add(page, new StackPanel());
            // Here the font button raises NoticeFontStyleButton_Click and the colour button raises
            // NoticeColorButton_Click.
            NoticeFontStyleButton = AddButton(FullNoticeStackPanel, NoticeFontStyleButton_Click);
            NoticeFontColorRectangle = AddRectangle(FullNoticeStackPanel);
            NoticeFontColorButton = AddButton(FullNoticeStackPanel, NoticeColorButton_Click);
            // All three notice checkboxes share NoticeCheckBox_Click.
            NoticeInfoCheckBox = AddCheckBox(FullNoticeStackPanel, NoticeCheckBox_Click);
            NoticeErrorCheckBox = AddCheckBox(FullNoticeStackPanel, NoticeCheckBox_Click);
            NoticeWarnCheckBox = AddCheckBox(FullNoticeStackPanel, NoticeCheckBox_Click);
        }

        /// <summary>
        /// Builds the sign-in page with every control added directly to the page StackPanel, in
        /// display order.
        /// </summary>
        private void BuildSignInPage(Panel root)
        {
            var page = AddScrollPage(root, out FullSignInScrollViewer);

            // The swatch comes first, because this page has no font button before it.
            SignInFontColorRectangle = AddRectangle(page);
            SignInFontColorButton = AddButton(page, SignInColorSelectButton_Click);
            SignInHeadWrapPanel = Add(page, new Grid());
            // Every sign-in CheckBox shares SignInCheckBox_Click.
            SignInHeaderCheckBox = AddCheckBox(SignInHeadWrapPanel, SignInCheckBox_Click);
            SignInRoleWrapPanel = Add(page, new Grid());
            SignInRoleCheckBox = AddCheckBox(SignInRoleWrapPanel, SignInCheckBox_Click);
            UserNameCheckBox = AddCheckBox(page, SignInCheckBox_Click);
            UserContentCheckBox = AddCheckBox(page, SignInCheckBox_Click);
            SignInLevelWrapPanel = Add(page, new Grid());
            UserLevelCheckBox = AddCheckBox(SignInLevelWrapPanel, SignInCheckBox_Click);
            SignInRoomTitleWrapPanel = Add(page, new Grid());
            UserRoomTitleCheckBox = AddCheckBox(SignInRoomTitleWrapPanel, SignInCheckBox_Click);
            SignInNobleTitleWrapPanel = Add(page, new Grid());
            UserNobelTitleCheckBox = AddCheckBox(SignInNobleTitleWrapPanel, SignInCheckBox_Click);
            SignInPlatformVipWrapPanel = Add(page, new Grid());
            PlatformVipCheckBox = AddCheckBox(SignInPlatformVipWrapPanel, SignInCheckBox_Click);
            SignInTimeCheckBox = AddCheckBox(page, SignInCheckBox_Click);
            // Its own TextChanged handler, SignInShowStyleTextBox_TextChanged, is not shared with
            // any other page.
            SignInShowStyleTextBox = AddTextBox(page, SignInShowStyleTextBox_TextChanged);
            SignInFormatDisplayTextBLock = Add(page, new TextBlock());
            SignInOnlyVipCheckBox = AddCheckBox(page, SignInCheckBox_Click);
            SignInRoleFilterWrapPanel_1 = Add(page, new WrapPanel());
            SignInRoleFilterCheckBox = AddCheckBox(SignInRoleFilterWrapPanel_1, SignInCheckBox_Click);
            // Local only, like the follow page's role panel.
            var signInRolePanel = Add(page, new WrapPanel());
            SignInAnchorFilterCheckBox = AddCheckBox(signInRolePanel, SignInCheckBox_Click);
            SignInManagerFilterCheckBox = AddCheckBox(signInRolePanel, SignInCheckBox_Click);
            SignInSuperFilterCheckBox = AddCheckBox(signInRolePanel, SignInCheckBox_Click);
            SignInAudiFilterCheckBox = AddCheckBox(signInRolePanel, SignInCheckBox_Click);
            SignInMinPlatformLevelWrapPanelCheck = Add(page, new WrapPanel());
            SignInLevelLimitCheckBox = AddCheckBox(SignInMinPlatformLevelWrapPanelCheck, SignInCheckBox_Click);
            SignInMinPlatformLevelWrapPanel = Add(page, new WrapPanel());
            // Plain Add: unlike AddComboBox, it attaches no SelectionChanged handler.
            SignInMinPlatformLevelComboBox = Add(SignInMinPlatformLevelWrapPanel, new ComboBox());
        }

        /// <summary>
        /// Builds the style panel as a direct child of root: a back button above a height-capped
        /// ScrollViewer.
        /// </summary>
        private void BuildStylePanel(Panel root)
        {
            FullStyleStackPanel = Add(root, new StackPanel());
            // Kept in a local because the SizeChanged lambda below reads its DesiredSize.
            var backButton = AddButton(FullStyleStackPanel, SwitchToFunctionSetButton_Click);

            // FullStyleStackPanel is the parent here, not root, so this ScrollViewer gets
            // unbounded height from the StackPanel and would not scroll without the cap below.
            var page = AddScrollPage(FullStyleStackPanel, out FullStyleScrollViewer);
            // The StackPanel gives its children unlimited height, so the scroll viewer is capped
            // to the space left under the back button.
            root.SizeChanged += (sender, e) =>
            {
                // DesiredSize is from the button's last measure. Example: root 600 high and button
                // 30 gives a MaxHeight of 570. Before the first SizeChanged, MaxHeight keeps its
                // default of infinity.
                var available = root.ActualHeight - backButton.DesiredSize.Height;
                // Clamped because WPF rejects a negative MaxHeight. Example: root 20 high and
                // button 30 gives -10, so 0 is used instead.
                FullStyleScrollViewer.MaxHeight = available > 0 ? available : 0;
            };

            FullStyleSizeStackPanel = Add(page, new StackPanel());
            // Lines, width and opacity sliders all share SurfaceSlider_ValueChanged. ValueChanged
            // also fires when code sets Value or a range change coerces it.
            DanmuListLinesSlider = AddSlider(FullStyleSizeStackPanel, SurfaceSlider_ValueChanged);
            DanmuListLinesTextBlock = Add(FullStyleSizeStackPanel, new TextBlock());
            DanmuListWidthSlider = AddSlider(FullStyleSizeStackPanel, SurfaceSlider_ValueChanged);
            DanmuListWidthTextBlock = Add(FullStyleSizeStackPanel, new TextBlock());
            DanmuListPositionLeftTextBox = Add(FullStyleSizeStackPanel, new DanmuPro.Controls.NumberTextBox.IntTextBox());
            DanmuListPositionTopTextBox = Add(FullStyleSizeStackPanel, new DanmuPro.Controls.NumberTextBox.IntTextBox());
            DanmuListPositionSelectButton = AddButton(FullStyleSizeStackPanel, DanmuListPositionSelectButton_Click);
            // Both mode radio buttons share SurfaceRadioButton_Click. Click is raised by user
            // clicks, not by assigning IsChecked from code.
            DanmuListStayModeRadioButton = AddRadioButton(FullStyleSizeStackPanel, SurfaceRadioButton_Click);
            DanmuListDisappearModeRadioButton = AddRadioButton(FullStyleSizeStackPanel, SurfaceRadioButton_Click);
            DanmuListStayTimeTextBox = Add(FullStyleSizeStackPanel, new DanmuPro.Controls.NumberTextBox.IntTextBox());

            FullStyleFontStackPanel = Add(page, new StackPanel());
            // The font section holds only this button, which raises StyleFontSelectButton_Click.
            DanmuListFontSelectButton = AddButton(FullStyleFontStackPanel, StyleFontSelectButton_Click);

            FullStyleBackgroundStackPanel = Add(page, new StackPanel());
            // The background and show checkboxes, four in all, share StyleCheckBox_Click.
            DanmuListBackgroundCheckBox = AddCheckBox(FullStyleBackgroundStackPanel, StyleCheckBox_Click);
            DanmuListBackgroundRectangle = AddRectangle(FullStyleBackgroundStackPanel);
            // Raises StyleColorSelectButton_Click; the swatch above it has no handler.
            DanmuListBackgroundColorSelectButton = AddButton(FullStyleBackgroundStackPanel, StyleColorSelectButton_Click);
            DanmuListBackgroundOpacitySlider = AddSlider(FullStyleBackgroundStackPanel, SurfaceSlider_ValueChanged);
            DanmuListBackgroundOpacityTextBlock = Add(FullStyleBackgroundStackPanel, new TextBlock());

            FullStyleShowStackPanel = Add(page, new StackPanel());
            ShowInGameCheckBox = AddCheckBox(FullStyleShowStackPanel, StyleCheckBox_Click);
            ShowInOBSCheckBox = AddCheckBox(FullStyleShowStackPanel, StyleCheckBox_Click);
            ShowCutoffRuleCheckBox = AddCheckBox(FullStyleShowStackPanel, StyleCheckBox_Click);
        }

        /// <summary>
        /// Generic so that callers keep the concrete type: one expression creates the element,
        /// appends it, and assigns it to a typed field. Children.Add throws if the element already
        /// has a parent, so each element must be new.
        /// </summary>
        private static T Add<T>(Panel parent, T element) where T : UIElement
        {
            // Appending sets order: each new child is placed after its earlier siblings, which
            // fixes the vertical order in a StackPanel and the draw order in a Grid.
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Only the ScrollViewer joins parent's Children. The returned StackPanel is the viewer's
        /// Content, so later children go inside the scrolled area.
        /// </summary>
        private static StackPanel AddScrollPage(Panel parent, out ScrollViewer scrollViewer)
        {
            // Auto shows the vertical bar only when the content is taller than the space the
            // viewer gets from its parent.
            scrollViewer = Add(parent, new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            var content = new StackPanel();
            scrollViewer.Content = content;
            return content;
        }

        /// <summary>
        /// Click fires for user toggles but not when IsChecked is assigned in code, so loading
        /// settings into these boxes does not run the handler.
        /// </summary>
        private static CheckBox AddCheckBox(Panel parent, RoutedEventHandler click)
        {
            var checkBox = Add(parent, new CheckBox());
            checkBox.Click += click;
            return checkBox;
        }

        /// <summary>
        /// Same pattern as AddCheckBox. Click is not raised by setting IsChecked from code.
        /// </summary>
        private static RadioButton AddRadioButton(Panel parent, RoutedEventHandler click)
        {
            var radioButton = Add(parent, new RadioButton());
            radioButton.Click += click;
            return radioButton;
        }

        /// <summary>
        /// The handler is attached after the button joins the tree. Every button built in this
        /// class goes through here or carries no handler at all.
        /// </summary>
        private static Button AddButton(Panel parent, RoutedEventHandler click)
        {
            var button = Add(parent, new Button());
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Unlike Click, TextChanged also fires when code assigns Text. Filling these boxes from
        /// saved values therefore runs the handler.
        /// </summary>
        private static TextBox AddTextBox(Panel parent, TextChangedEventHandler textChanged)
        {
            var textBox = Add(parent, new TextBox());
            textBox.TextChanged += textChanged;
            return textBox;
        }

        /// <summary>
        /// SelectionChanged fires both for user picks and for changes to SelectedIndex or
        /// SelectedItem made in code.
        /// </summary>
        private static ComboBox AddComboBox(Panel parent, SelectionChangedEventHandler selectionChanged)
        {
            var comboBox = Add(parent, new ComboBox());
            comboBox.SelectionChanged += selectionChanged;
            return comboBox;
        }

        /// <summary>
        /// The handler receives RoutedPropertyChangedEventArgs&lt;double&gt; carrying OldValue and
        /// NewValue.
        /// </summary>
        private static Slider AddSlider(Panel parent, RoutedPropertyChangedEventHandler<double> valueChanged)
        {
            var slider = Add(parent, new Slider());
            slider.ValueChanged += valueChanged;
            return slider;
        }

        /// <summary>
        /// No size, fill or handler is set, so the rectangle is blank until other code in the class
        /// styles it.
        /// </summary>
        private static System.Windows.Shapes.Rectangle AddRectangle(Panel parent)
        {
            return Add(parent, new System.Windows.Shapes.Rectangle());
        }
    }
}
