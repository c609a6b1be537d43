#pragma warning disable 1591

namespace DanmuPro.UserControls {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shapes;
    
    
    /// <summary>
    /// TycoonTabItem
    /// </summary>
    public partial class TycoonTabItem : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 59 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonFunctionStackPanel;
        
        #line default
        #line hidden
        
        
        #line 61 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel AddMenuStackPanel;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SwitchToStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FunctionListPanel;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu InfoMenu;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu DanmuMenu;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu GiftMenu;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu JoinMenu;
        
        #line default
        #line hidden
        
        
        #line 69 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu FollowMenu;
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu NoticeMenu;
        
        #line default
        #line hidden
        
        
        #line 71 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.UserControls.ReadSubMenu SignInMenu;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button AddMenuButton;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonInfoScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonRoomInfoStackPanel;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoCheckBox;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonRoomInfoDetailStackPanel;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button RoomInfoFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle InfoFontColorStyleRectangle;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button RoomInfoFontColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 101 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoGiftCountShowDetailsCheckBox;
        
        #line default
        #line hidden
        
        
        #line 109 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoAudienceCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 117 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoFollowCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoGiftCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 133 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoGuardCheckBox;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoNobleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 149 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoFansCheckBox;
        
        #line default
        #line hidden
        
        
        #line 157 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox RoomInfoOtherCheckBox;
        
        #line default
        #line hidden
        
        
        #line 165 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonOBSInfoStackPanel;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox OBSInfoCheckBox;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button OBSInfoFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 181 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle OBSFontColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 186 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button OBSInfoFontColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 190 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle OBSWarnColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button OBSInfoWarningColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 199 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox OBSInfoFrameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 207 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox OBSInfoFPSCheckBox;
        
        #line default
        #line hidden
        
        
        #line 215 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox OBSInfoKBPSCheckBox;
        
        #line default
        #line hidden
        
        
        #line 223 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonPCInfoStackPanel;
        
        #line default
        #line hidden
        
        
        #line 227 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PCInfoCheckBox;
        
        #line default
        #line hidden
        
        
        #line 235 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PCInfoFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 239 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PCFontColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 244 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PCInfoFontColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 248 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PCWarnColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 253 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PCInfoWarningColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 257 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PCInfoCpuPersentCheckBox;
        
        #line default
        #line hidden
        
        
        #line 265 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PCInfoMemoryPersentCheckBox;
        
        #line default
        #line hidden
        
        
        #line 273 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonCalabashInfoStackPanel;
        
        #line default
        #line hidden
        
        
        #line 277 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoCheckBox;
        
        #line default
        #line hidden
        
        
        #line 285 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button CalabashInfoFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 289 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle CalabashFontColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 294 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button CalabashInfoFontColorSetButton;
        
        #line default
        #line hidden
        
        
        #line 298 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoStartingDurationCheckBox;
        
        #line default
        #line hidden
        
        
        #line 306 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoCurrentTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 314 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoDanmuCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 322 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoSpeakerCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 330 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoGiftCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 338 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoNewFollowCheckBox;
        
        #line default
        #line hidden
        
        
        #line 346 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox CalabashInfoHostRankCheckBox;
        
        #line default
        #line hidden
        
        
        #line 357 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonDanmuScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 359 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonDanmuNormalStackPanel;
        
        #line default
        #line hidden
        
        
        #line 363 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonDanmuFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 367 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 369 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 371 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonHeadRectangle;
        
        #line default
        #line hidden
        
        
        #line 379 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonHeadColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 388 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonRoleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 390 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonRoleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 392 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonRoleRectangle;
        
        #line default
        #line hidden
        
        
        #line 400 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonRoleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 409 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 411 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 413 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 421 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 430 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 432 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 434 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 442 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 451 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonDanmuContentWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 453 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonDanmuContentCheckBox;
        
        #line default
        #line hidden
        
        
        #line 455 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonDanmuContentRectangle;
        
        #line default
        #line hidden
        
        
        #line 463 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonDanmuContentColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 472 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 474 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 476 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 484 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 494 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 496 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonNobleTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 498 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonNobleTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 506 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonNobleTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 516 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonPlatformWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 518 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonPlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 520 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonPlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 528 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonPlatformVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 538 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonDanmuTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 540 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonDanmuTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 548 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonDanmuTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 557 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel TycoonTextWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 559 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 561 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle TycoonIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 569 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button TycoonIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 578 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox TycoonDanmuShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 581 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock TycoonDanmuFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 593 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonDanmuRulesStackPanel;
        
        #line default
        #line hidden
        
        
        #line 598 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuRuleOnlyShowDanmuLengthCheckBox;
        
        #line default
        #line hidden
        
        
        #line 602 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuLengthTextBox;
        
        #line default
        #line hidden
        
        
        #line 611 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuRuleOnlyShowDanmuStartCheckBox;
        
        #line default
        #line hidden
        
        
        #line 618 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox DanmuStartTextBox;
        
        #line default
        #line hidden
        
        
        #line 626 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuRuleFilterWordsCheckBox;
        
        #line default
        #line hidden
        
        
        #line 631 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FilterWordsImportButton;
        
        #line default
        #line hidden
        
        
        #line 637 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FilterWordsExportButton;
        
        #line default
        #line hidden
        
        
        #line 642 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox DanmuRuleFilterWordsTextBox;
        
        #line default
        #line hidden
        
        
        #line 655 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonBannerDanmuPanel;
        
        #line default
        #line hidden
        
        
        #line 663 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonGiftScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 666 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonPayGiftStackPanel;
        
        #line default
        #line hidden
        
        
        #line 690 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonPayGiftCheckBox;
        
        #line default
        #line hidden
        
        
        #line 698 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 709 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 711 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 720 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 722 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 724 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSenderRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 732 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSenderRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 741 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 743 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 745 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 753 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 762 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftCountWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 764 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 766 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftCountRectangle;
        
        #line default
        #line hidden
        
        
        #line 774 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftCountColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 783 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftComboWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 785 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftComboCheckBox;
        
        #line default
        #line hidden
        
        
        #line 787 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftComboRectangle;
        
        #line default
        #line hidden
        
        
        #line 795 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftComboColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 805 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 807 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 809 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSenderNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 817 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSenderNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 826 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 828 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 830 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSenderLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 838 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSenderLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 848 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 850 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 852 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSenderTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 860 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSenderTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 871 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSenderNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 873 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSenderNobleTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 875 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSenderNobleTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 883 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSenderNobleTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 893 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftPlatformVipWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 895 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftPlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 897 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftPlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 905 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftPlatformVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 915 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftSendTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 917 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftSendTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 919 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftSendTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 927 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftSendTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 936 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel PayGiftIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 938 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PayGiftIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 940 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PayGiftIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 948 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PayGiftIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 957 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox PayGiftShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 960 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock PayGiftFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 972 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonFreeGiftStackPanel;
        
        #line default
        #line hidden
        
        
        #line 981 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox TycoonFreeGiftCheckBox;
        
        #line default
        #line hidden
        
        
        #line 989 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 1000 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1002 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1011 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1013 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1015 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSenderRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1023 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSenderRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1032 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1034 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1036 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 1044 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1053 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftCountWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1055 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftCountCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1057 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftCountRectangle;
        
        #line default
        #line hidden
        
        
        #line 1065 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftCountColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1074 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftComboWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1076 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftComboCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1078 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftComboRectangle;
        
        #line default
        #line hidden
        
        
        #line 1086 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftComboColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1096 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1098 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1100 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSenderNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 1108 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSenderNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1117 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1119 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1121 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSenderLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 1129 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSenderLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1139 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1141 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1143 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSenderTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1151 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSenderTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1162 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSenderNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1164 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSenderNobleTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1166 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSenderNobleTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1174 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSenderNobleTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1184 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftPlatformVipWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1186 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftPlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1188 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftPlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 1196 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftPlatformVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1206 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftSendTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1208 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftSendTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1210 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftSendTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 1218 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftSendTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1227 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FreeGiftIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1229 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FreeGiftIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1231 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FreeGiftIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 1239 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FreeGiftIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1248 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox FreeGiftShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 1251 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock FreeGiftFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 1262 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonGiftMergeStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 1266 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox GiftMergeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1275 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonGiftRulesStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 1278 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox GiftRuleShowPayGiftCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1282 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.Controls.NumberTextBox.DoubleTextBox PayGiftValueTextBox;
        
        #line default
        #line hidden
        
        
        #line 1284 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock DefaultCurrencyTextBlock;
        
        #line default
        #line hidden
        
        
        #line 1292 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonBannerGiftPanel;
        
        #line default
        #line hidden
        
        
        #line 1300 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonJoinScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 1303 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonJoinStackPanel;
        
        #line default
        #line hidden
        
        
        #line 1307 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 1318 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1320 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1329 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinRoleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1331 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinRoleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1333 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinRoleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1341 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinRoleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1350 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1352 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1354 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1362 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1371 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1373 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1375 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 1383 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1391 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinVehicleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1394 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinVehicleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1396 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinVehicleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1404 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinVehicleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1413 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinActionWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1415 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinActionCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1417 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinActionRectangle;
        
        #line default
        #line hidden
        
        
        #line 1425 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinActionColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1436 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1438 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1440 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 1448 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1458 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1460 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1462 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1470 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1481 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1483 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinNobleTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1485 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinNobleTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1493 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinNobleTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1503 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinPlatformVipWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1505 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinPlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1507 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinPlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 1515 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinPlatformVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1525 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1527 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1529 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 1537 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1546 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel NormalJoinIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1548 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NormalJoinIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1550 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NormalJoinIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 1558 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NormalJoinIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1567 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox NormalJoinShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 1570 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock NormalJoinFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 1582 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonJoinSuperStackPanel;
        
        #line default
        #line hidden
        
        
        #line 1586 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SuperMgrJoinFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 1597 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SuperMgrJoinHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1599 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SuperMgrJoinHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1608 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SuperMgrJoinRoleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1610 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SuperMgrJoinRoleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1612 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SuperMgrJoinRoleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1620 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SuperMgrJoinRoleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1629 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SuperMgrJoinNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1631 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SuperMgrJoinNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1633 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SuperMgrJoinNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 1641 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SuperMgrJoinNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1650 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SuperMgrJoinTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1652 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SuperMgrJoinTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1654 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SuperMgrJoinTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 1662 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SuperMgrJoinTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1671 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SuperMgrJoinIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1673 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SuperMgrJoinIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1675 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SuperMgrJoinIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 1683 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SuperMgrJoinIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1692 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox SuperMgrJoinShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 1695 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock SuperMgrJoinFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 1707 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonFollowScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 1710 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonFollowStackPanel;
        
        #line default
        #line hidden
        
        
        #line 1717 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 1730 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1732 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowHeadCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1740 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowRoleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1742 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowRoleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1744 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowRoleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1752 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowRoleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1761 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1763 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1765 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1773 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1782 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1784 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1786 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 1794 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1803 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1805 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1807 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 1815 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1825 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1827 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1829 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1837 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1848 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1850 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowNobleTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1852 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowNobleTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 1860 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowNobleTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1870 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowPlatformVipWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1872 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowPlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1874 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowPlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 1882 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowPlatfromVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1892 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1894 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1896 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 1904 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1913 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel FollowIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 1915 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox FollowIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1917 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle FollowIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 1925 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button FollowIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 1934 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox FollowShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 1937 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock FollowFormatDisplayTextBlock;
        
        #line default
        #line hidden
        
        
        #line 1947 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonBannerFollowPanel;
        
        #line default
        #line hidden
        
        
        #line 1957 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonNoticeScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 1960 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonNoticeStackPanel;
        
        #line default
        #line hidden
        
        
        #line 1964 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NoticeFontStyleButton;
        
        #line default
        #line hidden
        
        
        #line 1968 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NoticeInfoCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1970 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NoticeInfoColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 1978 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NoticeInfoColorButton;
        
        #line default
        #line hidden
        
        
        #line 1987 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NoticeErrorCheckBox;
        
        #line default
        #line hidden
        
        
        #line 1989 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NoticeErrorRectangle;
        
        #line default
        #line hidden
        
        
        #line 1997 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NoticeErrorButton;
        
        #line default
        #line hidden
        
        
        #line 2006 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox NoticeWarnCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2008 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle NoticeWarnRectangle;
        
        #line default
        #line hidden
        
        
        #line 2016 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button NoticeWarnButton;
        
        #line default
        #line hidden
        
        
        #line 2026 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonBannerNoticePanel;
        
        #line default
        #line hidden
        
        
        #line 2036 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonSignInScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 2039 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonJoinStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 2043 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SignInFontStyleSetButton;
        
        #line default
        #line hidden
        
        
        #line 2054 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInHeadWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2056 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SignInHeaderCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2065 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInRoleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2067 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SignInRoleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2069 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SignInRoleRectangle;
        
        #line default
        #line hidden
        
        
        #line 2077 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SignInRoleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2087 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInNameWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2089 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox UserNameCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2091 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle UserNameRectangle;
        
        #line default
        #line hidden
        
        
        #line 2099 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button UserNameColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2109 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInContentWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2111 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox UserContentCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2113 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle UserContentRectangle;
        
        #line default
        #line hidden
        
        
        #line 2121 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button UserContentColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2130 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInLevelWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2132 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox UserLevelCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2134 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle UserLevelRectangle;
        
        #line default
        #line hidden
        
        
        #line 2142 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button UserLevelColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2152 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInRoomTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2154 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox UserRoomTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2156 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle UserRoomTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 2164 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button UserRoomTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2175 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInNobleTitleWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2177 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox UserNobelTitleCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2179 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle UserNobelTitleRectangle;
        
        #line default
        #line hidden
        
        
        #line 2187 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button UserNobelTitleColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2197 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInPlatformVipWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2199 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox PlatformVipCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2201 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle PlatformVipRectangle;
        
        #line default
        #line hidden
        
        
        #line 2209 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button PlatformVipColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2219 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInTimeWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2221 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SignInTimeCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2223 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SignInTimeRectangle;
        
        #line default
        #line hidden
        
        
        #line 2231 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SignInTimeColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2240 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.WrapPanel SignInIndividualWrapPanel;
        
        #line default
        #line hidden
        
        
        #line 2242 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox SignInIndividualCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2244 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle SignInIndividualRectangle;
        
        #line default
        #line hidden
        
        
        #line 2252 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SignInIndividualColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2261 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBox SignInShowStyleTextBox;
        
        #line default
        #line hidden
        
        
        #line 2264 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock SignInFormatDisplayTextBLock;
        
        #line default
        #line hidden
        
        
        #line 2276 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonStyleStackPanel;
        
        #line default
        #line hidden
        
        
        #line 2278 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button SwitchToFunctionSetButton;
        
        #line default
        #line hidden
        
        
        #line 2281 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.ScrollViewer TycoonStyleScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 2282 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonStyleShowStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 2286 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuListWindowTopmostCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2288 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuListMouseThroughCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2289 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button DanmuListClearButton;
        
        #line default
        #line hidden
        
        
        #line 2292 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.RadioButton DanmuListStayModeRadioButton;
        
        #line default
        #line hidden
        
        
        #line 2294 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.RadioButton DanmuListDisappearModeRadioButton;
        
        #line default
        #line hidden
        
        
        #line 2299 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListStayTimeTextBox;
        
        #line default
        #line hidden
        
        
        #line 2302 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button DanmuListDisappearModeTestButton;
        
        #line default
        #line hidden
        
        
        #line 2309 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonStyleSizeStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 2319 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Slider DanmuListLinesSlider;
        
        #line default
        #line hidden
        
        
        #line 2323 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock DanmuListLinesTextBlock;
        
        #line default
        #line hidden
        
        
        #line 2328 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Slider DanmuListWidthSlider;
        
        #line default
        #line hidden
        
        
        #line 2332 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock DanmuListWidthTextBlock;
        
        #line default
        #line hidden
        
        
        #line 2340 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListPositionLeftTextBox;
        
        #line default
        #line hidden
        
        
        #line 2345 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal DanmuPro.Controls.NumberTextBox.IntTextBox DanmuListPositionTopTextBox;
        
        #line default
        #line hidden
        
        
        #line 2348 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button DanmuListPositionSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2355 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonStyleBackgroundStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 2365 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuListBackgroundCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2367 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle DanmuListBackgroundColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 2375 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button DanmuListBackgroudColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2380 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Slider DanmuListOpacitySlider;
        
        #line default
        #line hidden
        
        
        #line 2384 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock DanmuListOpacityTextBlock;
        
        #line default
        #line hidden
        
        
        #line 2391 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonStyleBgBorderStackPanel1;
        
        #line default
        #line hidden
        
        
        #line 2401 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuListBorderCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2403 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Shapes.Rectangle DanmuListBorderColorRectangle;
        
        #line default
        #line hidden
        
        
        #line 2411 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Button DanmuListBorderColorSelectButton;
        
        #line default
        #line hidden
        
        
        #line 2416 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.Slider DanmuListBorderThicknessSlider;
        
        #line default
        #line hidden
        
        
        #line 2420 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.TextBlock DanmuListBorderThicknessTextBlock;
        
        #line default
        #line hidden
        
        
        #line 2425 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.CheckBox DanmuListBorderCornerCheckBox;
        
        #line default
        #line hidden
        
        
        #line 2475 "..\..\..\..\UserControls\TycoonTabItem.xaml"
        internal System.Windows.Controls.StackPanel TycoonBannerStylePanel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/DanmuPro;component/usercontrols/tycoontabitem.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.KeyDown += new System.Windows.Input.KeyEventHandler(this.DesktopKeyDown);
            
            #line default
            #line hidden
            return;
            case 2:
            this.TycoonFunctionStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.SwitchToStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 62 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SwitchToStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.SwitchToStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.FunctionListPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 5:
            this.InfoMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 6:
            this.DanmuMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 7:
            this.GiftMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 8:
            this.JoinMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 9:
            this.FollowMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 10:
            this.NoticeMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 11:
            this.SignInMenu = ((DanmuPro.UserControls.ReadSubMenu)(target));
            return;
            case 12:
            this.AddMenuButton = ((System.Windows.Controls.Button)(target));
            
            #line 72 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.AddMenuButton.Click += new System.Windows.RoutedEventHandler(this.AddMenuButton_Click);
            
            #line default
            #line hidden
            return;
            case 13:
            this.TycoonInfoScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 14:
            this.TycoonRoomInfoStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 15:
            this.RoomInfoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 78 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 16:
            this.TycoonRoomInfoDetailStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 17:
            this.RoomInfoFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 88 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 18:
            this.InfoFontColorStyleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 19:
            this.RoomInfoFontColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 97 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoFontColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 20:
            this.RoomInfoGiftCountShowDetailsCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 101 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoGiftCountShowDetailsCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 21:
            this.RoomInfoAudienceCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 109 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoAudienceCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 22:
            this.RoomInfoFollowCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 117 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoFollowCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 23:
            this.RoomInfoGiftCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 125 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoGiftCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 24:
            this.RoomInfoGuardCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 133 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoGuardCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            this.RoomInfoNobleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 141 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoNobleCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 26:
            this.RoomInfoFansCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 149 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoFansCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 27:
            this.RoomInfoOtherCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 157 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.RoomInfoOtherCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 28:
            this.TycoonOBSInfoStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 29:
            this.OBSInfoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 169 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 30:
            this.OBSInfoFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 177 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 31:
            this.OBSFontColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 32:
            this.OBSInfoFontColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 186 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoFontColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 33:
            this.OBSWarnColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 34:
            this.OBSInfoWarningColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 195 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoWarningColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 35:
            this.OBSInfoFrameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 199 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoFrameCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 36:
            this.OBSInfoFPSCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 207 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoFPSCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 37:
            this.OBSInfoKBPSCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 215 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.OBSInfoKBPSCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 38:
            this.TycoonPCInfoStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 39:
            this.PCInfoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 227 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 40:
            this.PCInfoFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 235 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 41:
            this.PCFontColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 42:
            this.PCInfoFontColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 244 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoFontColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 43:
            this.PCWarnColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 44:
            this.PCInfoWarningColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 253 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoWarningColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 45:
            this.PCInfoCpuPersentCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 257 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoCpuPersentCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 46:
            this.PCInfoMemoryPersentCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 265 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PCInfoMemoryPersentCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 47:
            this.TycoonCalabashInfoStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 48:
            this.CalabashInfoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 277 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 49:
            this.CalabashInfoFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 285 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 50:
            this.CalabashFontColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 51:
            this.CalabashInfoFontColorSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 294 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoFontColorSetButton.Click += new System.Windows.RoutedEventHandler(this.InfoFontColorSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 52:
            this.CalabashInfoStartingDurationCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 298 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoStartingDurationCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 53:
            this.CalabashInfoCurrentTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 306 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoCurrentTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 54:
            this.CalabashInfoDanmuCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 314 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoDanmuCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 55:
            this.CalabashInfoSpeakerCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 322 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoSpeakerCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 56:
            this.CalabashInfoGiftCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 330 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoGiftCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 57:
            this.CalabashInfoNewFollowCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 338 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoNewFollowCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 58:
            this.CalabashInfoHostRankCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 346 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.CalabashInfoHostRankCheckBox.Click += new System.Windows.RoutedEventHandler(this.InfoCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 59:
            this.TycoonDanmuScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 60:
            this.TycoonDanmuNormalStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 61:
            this.TycoonDanmuFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 363 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.DanmuFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 62:
            this.TycoonHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 63:
            this.TycoonHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 369 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 64:
            this.TycoonHeadRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 65:
            this.TycoonHeadColorSelectButton = ((System.Windows.Controls.Button)(target));
            return;
            case 66:
            this.TycoonRoleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 67:
            this.TycoonRoleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 390 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonRoleCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 68:
            this.TycoonRoleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 69:
            this.TycoonRoleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 400 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonRoleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 70:
            this.TycoonRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 71:
            this.TycoonRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 411 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 72:
            this.TycoonRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 73:
            this.TycoonRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 421 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 74:
            this.TycoonNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 432 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 75:
            this.TycoonNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 76:
            this.TycoonNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 442 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 77:
            this.TycoonDanmuContentCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 453 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuContentCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 78:
            this.TycoonDanmuContentRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 79:
            this.TycoonDanmuContentColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 463 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuContentColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 80:
            this.TycoonLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 81:
            this.TycoonLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 474 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 82:
            this.TycoonLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 83:
            this.TycoonLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 484 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 84:
            this.TycoonNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 85:
            this.TycoonNobleTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 496 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonNobleTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 86:
            this.TycoonNobleTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 87:
            this.TycoonNobleTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 506 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonNobleTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 88:
            this.TycoonPlatformWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 89:
            this.TycoonPlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 518 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonPlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 90:
            this.TycoonPlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 91:
            this.TycoonPlatformVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 528 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonPlatformVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 92:
            this.TycoonDanmuTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 538 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 93:
            this.TycoonDanmuTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 94:
            this.TycoonDanmuTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 548 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 95:
            this.TycoonIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 559 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 96:
            this.TycoonIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 97:
            this.TycoonIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 569 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.RoleColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 98:
            this.TycoonDanmuShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 578 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonDanmuShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.DanmuTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 99:
            this.TycoonDanmuFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 100:
            this.TycoonDanmuRulesStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 101:
            this.DanmuRuleOnlyShowDanmuLengthCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 598 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuRuleOnlyShowDanmuLengthCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 102:
            this.DanmuLengthTextBox = ((DanmuPro.Controls.NumberTextBox.IntTextBox)(target));
            return;
            case 103:
            this.DanmuRuleOnlyShowDanmuStartCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 611 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuRuleOnlyShowDanmuStartCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 104:
            this.DanmuStartTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 618 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuStartTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.DanmuTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 105:
            this.DanmuRuleFilterWordsCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 626 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuRuleFilterWordsCheckBox.Click += new System.Windows.RoutedEventHandler(this.DanmuCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 106:
            this.FilterWordsImportButton = ((System.Windows.Controls.Button)(target));
            
            #line 631 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FilterWordsImportButton.Click += new System.Windows.RoutedEventHandler(this.ImportAndExportButton_Click);
            
            #line default
            #line hidden
            return;
            case 107:
            this.FilterWordsExportButton = ((System.Windows.Controls.Button)(target));
            
            #line 637 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FilterWordsExportButton.Click += new System.Windows.RoutedEventHandler(this.ImportAndExportButton_Click);
            
            #line default
            #line hidden
            return;
            case 108:
            this.DanmuRuleFilterWordsTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 642 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuRuleFilterWordsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.DanmuTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 109:
            this.TycoonBannerDanmuPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 110:
            this.TycoonGiftScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 111:
            this.TycoonPayGiftStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 112:
            this.TycoonPayGiftCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 690 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonPayGiftCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 113:
            this.PayGiftFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 698 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.GiftFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 114:
            this.PayGiftSenderHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 115:
            this.PayGiftSenderHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 711 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 116:
            this.PayGiftSenderRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 117:
            this.PayGiftSenderRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 722 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 118:
            this.PayGiftSenderRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 119:
            this.PayGiftSenderRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 732 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 120:
            this.PayGiftNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 743 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 121:
            this.PayGiftNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 122:
            this.PayGiftNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 753 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 123:
            this.PayGiftCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 764 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 124:
            this.PayGiftCountRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 125:
            this.PayGiftCountColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 774 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftCountColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 126:
            this.PayGiftComboCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 785 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftComboCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 127:
            this.PayGiftComboRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 128:
            this.PayGiftComboColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 795 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftComboColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 129:
            this.PayGiftSenderNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 807 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 130:
            this.PayGiftSenderNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 131:
            this.PayGiftSenderNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 817 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 132:
            this.PayGiftSenderLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 133:
            this.PayGiftSenderLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 828 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 134:
            this.PayGiftSenderLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 135:
            this.PayGiftSenderLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 838 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 136:
            this.PayGiftSenderTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 137:
            this.PayGiftSenderTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 850 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 138:
            this.PayGiftSenderTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 139:
            this.PayGiftSenderTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 860 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 140:
            this.PayGiftSenderNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 141:
            this.PayGiftSenderNobleTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 873 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderNobleTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 142:
            this.PayGiftSenderNobleTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 143:
            this.PayGiftSenderNobleTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 883 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSenderNobleTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 144:
            this.PayGiftPlatformVipWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 145:
            this.PayGiftPlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 895 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftPlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 146:
            this.PayGiftPlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 147:
            this.PayGiftPlatformVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 905 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftPlatformVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 148:
            this.PayGiftSendTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 917 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSendTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 149:
            this.PayGiftSendTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 150:
            this.PayGiftSendTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 927 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftSendTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 151:
            this.PayGiftIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 938 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 152:
            this.PayGiftIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 153:
            this.PayGiftIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 948 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 154:
            this.PayGiftShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 957 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PayGiftShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.GiftTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 155:
            this.PayGiftFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 156:
            this.TycoonFreeGiftStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 157:
            this.TycoonFreeGiftCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 981 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.TycoonFreeGiftCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 158:
            this.FreeGiftFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 989 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.GiftFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 159:
            this.FreeGiftSenderHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 160:
            this.FreeGiftSenderHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1002 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 161:
            this.FreeGiftSenderRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 162:
            this.FreeGiftSenderRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1013 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 163:
            this.FreeGiftSenderRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 164:
            this.FreeGiftSenderRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1023 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 165:
            this.FreeGiftNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1034 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 166:
            this.FreeGiftNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 167:
            this.FreeGiftNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1044 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 168:
            this.FreeGiftCountCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1055 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftCountCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 169:
            this.FreeGiftCountRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 170:
            this.FreeGiftCountColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1065 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftCountColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 171:
            this.FreeGiftComboCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1076 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftComboCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 172:
            this.FreeGiftComboRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 173:
            this.FreeGiftComboColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1086 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftComboColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 174:
            this.FreeGiftSenderNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1098 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 175:
            this.FreeGiftSenderNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 176:
            this.FreeGiftSenderNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1108 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 177:
            this.FreeGiftSenderLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 178:
            this.FreeGiftSenderLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1119 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 179:
            this.FreeGiftSenderLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 180:
            this.FreeGiftSenderLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1129 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 181:
            this.FreeGiftSenderTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 182:
            this.FreeGiftSenderTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1141 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 183:
            this.FreeGiftSenderTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 184:
            this.FreeGiftSenderTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1151 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 185:
            this.FreeGiftSenderNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 186:
            this.FreeGiftSenderNobleTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1164 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderNobleTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 187:
            this.FreeGiftSenderNobleTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 188:
            this.FreeGiftSenderNobleTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1174 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSenderNobleTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 189:
            this.FreeGiftPlatformVipWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 190:
            this.FreeGiftPlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1186 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftPlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 191:
            this.FreeGiftPlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 192:
            this.FreeGiftPlatformVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1196 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftPlatformVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 193:
            this.FreeGiftSendTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1208 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSendTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 194:
            this.FreeGiftSendTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 195:
            this.FreeGiftSendTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1218 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftSendTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 196:
            this.FreeGiftIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1229 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 197:
            this.FreeGiftIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 198:
            this.FreeGiftIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1239 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.GiftColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 199:
            this.FreeGiftShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 1248 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FreeGiftShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.GiftTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 200:
            this.FreeGiftFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 201:
            this.TycoonGiftMergeStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 202:
            this.GiftMergeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1266 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.GiftMergeCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 203:
            this.TycoonGiftRulesStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 204:
            this.GiftRuleShowPayGiftCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1278 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.GiftRuleShowPayGiftCheckBox.Click += new System.Windows.RoutedEventHandler(this.GiftCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 205:
            this.PayGiftValueTextBox = ((DanmuPro.Controls.NumberTextBox.DoubleTextBox)(target));
            return;
            case 206:
            this.DefaultCurrencyTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 207:
            this.TycoonBannerGiftPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 208:
            this.TycoonJoinScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 209:
            this.TycoonJoinStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 210:
            this.NormalJoinFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 1307 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.JoinFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 211:
            this.NormalJoinHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 212:
            this.NormalJoinHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1320 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 213:
            this.NormalJoinRoleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 214:
            this.NormalJoinRoleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1331 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinRoleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 215:
            this.NormalJoinRoleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 216:
            this.NormalJoinRoleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1341 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinRoleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 217:
            this.NormalJoinRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 218:
            this.NormalJoinRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1352 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 219:
            this.NormalJoinRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 220:
            this.NormalJoinRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1362 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 221:
            this.NormalJoinNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1373 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 222:
            this.NormalJoinNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 223:
            this.NormalJoinNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1383 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 224:
            this.NormalJoinVehicleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 225:
            this.NormalJoinVehicleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1394 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinVehicleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 226:
            this.NormalJoinVehicleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 227:
            this.NormalJoinVehicleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1404 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinVehicleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 228:
            this.NormalJoinActionWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 229:
            this.NormalJoinActionCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1415 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinActionCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 230:
            this.NormalJoinActionRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 231:
            this.NormalJoinActionColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1425 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinActionColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 232:
            this.NormalJoinLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 233:
            this.NormalJoinLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1438 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 234:
            this.NormalJoinLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 235:
            this.NormalJoinLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1448 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 236:
            this.NormalJoinTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 237:
            this.NormalJoinTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1460 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 238:
            this.NormalJoinTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 239:
            this.NormalJoinTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1470 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 240:
            this.NormalJoinNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 241:
            this.NormalJoinNobleTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1483 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinNobleTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 242:
            this.NormalJoinNobleTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 243:
            this.NormalJoinNobleTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1493 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinNobleTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 244:
            this.NormalJoinPlatformVipWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 245:
            this.NormalJoinPlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1505 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinPlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 246:
            this.NormalJoinPlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 247:
            this.NormalJoinPlatformVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1515 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinPlatformVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 248:
            this.NormalJoinTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1527 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 249:
            this.NormalJoinTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 250:
            this.NormalJoinTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1537 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 251:
            this.NormalJoinIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1548 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 252:
            this.NormalJoinIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 253:
            this.NormalJoinIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1558 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 254:
            this.NormalJoinShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 1567 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NormalJoinShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.JoinTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 255:
            this.NormalJoinFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 256:
            this.TycoonJoinSuperStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 257:
            this.SuperMgrJoinFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 1586 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.JoinFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 258:
            this.SuperMgrJoinHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 259:
            this.SuperMgrJoinHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1599 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 260:
            this.SuperMgrJoinRoleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 261:
            this.SuperMgrJoinRoleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1610 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinRoleCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 262:
            this.SuperMgrJoinRoleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 263:
            this.SuperMgrJoinRoleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1620 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinRoleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 264:
            this.SuperMgrJoinNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1631 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 265:
            this.SuperMgrJoinNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 266:
            this.SuperMgrJoinNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1641 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 267:
            this.SuperMgrJoinTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1652 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 268:
            this.SuperMgrJoinTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 269:
            this.SuperMgrJoinTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1662 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 270:
            this.SuperMgrJoinIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1673 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.JoinCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 271:
            this.SuperMgrJoinIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 272:
            this.SuperMgrJoinIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1683 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.JoinColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 273:
            this.SuperMgrJoinShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 1692 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SuperMgrJoinShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.JoinTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 274:
            this.SuperMgrJoinFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 275:
            this.TycoonFollowScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 276:
            this.TycoonFollowStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 277:
            this.FollowFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 1717 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.FollowFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 278:
            this.FollowHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 279:
            this.FollowHeadCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1732 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowHeadCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 280:
            this.FollowRoleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 281:
            this.FollowRoleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1742 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowRoleCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 282:
            this.FollowRoleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 283:
            this.FollowRoleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1752 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowRoleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 284:
            this.FollowRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 285:
            this.FollowRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1763 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 286:
            this.FollowRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 287:
            this.FollowRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1773 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 288:
            this.FollowNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1784 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 289:
            this.FollowNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 290:
            this.FollowNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1794 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 291:
            this.FollowLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 292:
            this.FollowLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1805 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 293:
            this.FollowLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 294:
            this.FollowLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1815 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 295:
            this.FollowTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 296:
            this.FollowTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1827 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 297:
            this.FollowTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 298:
            this.FollowTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1837 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 299:
            this.FollowNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 300:
            this.FollowNobleTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1850 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowNobleTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 301:
            this.FollowNobleTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 302:
            this.FollowNobleTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1860 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowNobleTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 303:
            this.FollowPlatformVipWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 304:
            this.FollowPlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1872 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowPlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 305:
            this.FollowPlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 306:
            this.FollowPlatfromVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1882 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowPlatfromVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 307:
            this.FollowTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1894 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 308:
            this.FollowTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 309:
            this.FollowTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1904 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 310:
            this.FollowIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1915 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.FollowCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 311:
            this.FollowIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 312:
            this.FollowIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 1925 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.FollowColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 313:
            this.FollowShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 1934 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.FollowShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.FollowTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 314:
            this.FollowFormatDisplayTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 315:
            this.TycoonBannerFollowPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 316:
            this.TycoonNoticeScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 317:
            this.TycoonNoticeStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 318:
            this.NoticeFontStyleButton = ((System.Windows.Controls.Button)(target));
            
            #line 1964 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeFontStyleButton.Click += new System.Windows.RoutedEventHandler(this.NoticeFontStyleButton_Click);
            
            #line default
            #line hidden
            return;
            case 319:
            this.NoticeInfoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1968 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeInfoCheckBox.Click += new System.Windows.RoutedEventHandler(this.NoticeCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 320:
            this.NoticeInfoColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 321:
            this.NoticeInfoColorButton = ((System.Windows.Controls.Button)(target));
            
            #line 1978 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeInfoColorButton.Click += new System.Windows.RoutedEventHandler(this.NoticeColorButton_Click);
            
            #line default
            #line hidden
            return;
            case 322:
            this.NoticeErrorCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 1987 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeErrorCheckBox.Click += new System.Windows.RoutedEventHandler(this.NoticeCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 323:
            this.NoticeErrorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 324:
            this.NoticeErrorButton = ((System.Windows.Controls.Button)(target));
            
            #line 1997 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeErrorButton.Click += new System.Windows.RoutedEventHandler(this.NoticeColorButton_Click);
            
            #line default
            #line hidden
            return;
            case 325:
            this.NoticeWarnCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2006 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeWarnCheckBox.Click += new System.Windows.RoutedEventHandler(this.NoticeCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 326:
            this.NoticeWarnRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 327:
            this.NoticeWarnButton = ((System.Windows.Controls.Button)(target));
            
            #line 2016 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.NoticeWarnButton.Click += new System.Windows.RoutedEventHandler(this.NoticeColorButton_Click);
            
            #line default
            #line hidden
            return;
            case 328:
            this.TycoonBannerNoticePanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 329:
            this.TycoonSignInScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 330:
            this.TycoonJoinStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 331:
            this.SignInFontStyleSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 2043 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInFontStyleSetButton.Click += new System.Windows.RoutedEventHandler(this.SignInFontStyleSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 332:
            this.SignInHeadWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 333:
            this.SignInHeaderCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2056 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInHeaderCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 334:
            this.SignInRoleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 335:
            this.SignInRoleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2067 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInRoleCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 336:
            this.SignInRoleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 337:
            this.SignInRoleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2077 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInRoleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 338:
            this.UserNameCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2089 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserNameCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 339:
            this.UserNameRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 340:
            this.UserNameColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2099 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserNameColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 341:
            this.UserContentCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2111 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserContentCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 342:
            this.UserContentRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 343:
            this.UserContentColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2121 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserContentColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 344:
            this.SignInLevelWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 345:
            this.UserLevelCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2132 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserLevelCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 346:
            this.UserLevelRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 347:
            this.UserLevelColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2142 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserLevelColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 348:
            this.SignInRoomTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 349:
            this.UserRoomTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2154 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserRoomTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 350:
            this.UserRoomTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 351:
            this.UserRoomTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2164 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserRoomTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 352:
            this.SignInNobleTitleWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 353:
            this.UserNobelTitleCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2177 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserNobelTitleCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 354:
            this.UserNobelTitleRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 355:
            this.UserNobelTitleColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2187 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.UserNobelTitleColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 356:
            this.SignInPlatformVipWrapPanel = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 357:
            this.PlatformVipCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2199 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PlatformVipCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 358:
            this.PlatformVipRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 359:
            this.PlatformVipColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2209 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.PlatformVipColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 360:
            this.SignInTimeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2221 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInTimeCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 361:
            this.SignInTimeRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 362:
            this.SignInTimeColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2231 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInTimeColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 363:
            this.SignInIndividualCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2242 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInIndividualCheckBox.Click += new System.Windows.RoutedEventHandler(this.SignInCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 364:
            this.SignInIndividualRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 365:
            this.SignInIndividualColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2252 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInIndividualColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SignInColorSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 366:
            this.SignInShowStyleTextBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 2261 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SignInShowStyleTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SignInShowStyleTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            case 367:
            this.SignInFormatDisplayTextBLock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 368:
            this.TycoonStyleStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 369:
            this.SwitchToFunctionSetButton = ((System.Windows.Controls.Button)(target));
            
            #line 2278 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.SwitchToFunctionSetButton.Click += new System.Windows.RoutedEventHandler(this.SwitchToFunctionSetButton_Click);
            
            #line default
            #line hidden
            return;
            case 370:
            this.TycoonStyleScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 371:
            this.TycoonStyleShowStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 372:
            this.DanmuListWindowTopmostCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2286 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListWindowTopmostCheckBox.Click += new System.Windows.RoutedEventHandler(this.SurfaceCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 373:
            this.DanmuListMouseThroughCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2288 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListMouseThroughCheckBox.Click += new System.Windows.RoutedEventHandler(this.SurfaceCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 374:
            this.DanmuListClearButton = ((System.Windows.Controls.Button)(target));
            return;
            case 375:
            this.DanmuListStayModeRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 2292 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListStayModeRadioButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceRadioButton_Click);
            
            #line default
            #line hidden
            return;
            case 376:
            this.DanmuListDisappearModeRadioButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 2294 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListDisappearModeRadioButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceRadioButton_Click);
            
            #line default
            #line hidden
            return;
            case 377:
            this.DanmuListStayTimeTextBox = ((DanmuPro.Controls.NumberTextBox.IntTextBox)(target));
            return;
            case 378:
            this.DanmuListDisappearModeTestButton = ((System.Windows.Controls.Button)(target));
            
            #line 2302 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListDisappearModeTestButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 379:
            this.TycoonStyleSizeStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 380:
            this.DanmuListLinesSlider = ((System.Windows.Controls.Slider)(target));
            
            #line 2319 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListLinesSlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.SurfaceSlider_ValueChanged);
            
            #line default
            #line hidden
            return;
            case 381:
            this.DanmuListLinesTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 382:
            this.DanmuListWidthSlider = ((System.Windows.Controls.Slider)(target));
            
            #line 2328 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListWidthSlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.SurfaceSlider_ValueChanged);
            
            #line default
            #line hidden
            return;
            case 383:
            this.DanmuListWidthTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 384:
            this.DanmuListPositionLeftTextBox = ((DanmuPro.Controls.NumberTextBox.IntTextBox)(target));
            return;
            case 385:
            this.DanmuListPositionTopTextBox = ((DanmuPro.Controls.NumberTextBox.IntTextBox)(target));
            return;
            case 386:
            this.DanmuListPositionSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2348 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListPositionSelectButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 387:
            this.TycoonStyleBackgroundStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 388:
            this.DanmuListBackgroundCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2365 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBackgroundCheckBox.Click += new System.Windows.RoutedEventHandler(this.SurfaceCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 389:
            this.DanmuListBackgroundColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 390:
            this.DanmuListBackgroudColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2375 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBackgroudColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 391:
            this.DanmuListOpacitySlider = ((System.Windows.Controls.Slider)(target));
            
            #line 2380 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListOpacitySlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.SurfaceSlider_ValueChanged);
            
            #line default
            #line hidden
            return;
            case 392:
            this.DanmuListOpacityTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 393:
            this.TycoonStyleBgBorderStackPanel1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 394:
            this.DanmuListBorderCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2401 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBorderCheckBox.Click += new System.Windows.RoutedEventHandler(this.SurfaceCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 395:
            this.DanmuListBorderColorRectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 396:
            this.DanmuListBorderColorSelectButton = ((System.Windows.Controls.Button)(target));
            
            #line 2411 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBorderColorSelectButton.Click += new System.Windows.RoutedEventHandler(this.SurfaceSelectButton_Click);
            
            #line default
            #line hidden
            return;
            case 397:
            this.DanmuListBorderThicknessSlider = ((System.Windows.Controls.Slider)(target));
            
            #line 2416 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBorderThicknessSlider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.SurfaceSlider_ValueChanged);
            
            #line default
            #line hidden
            return;
            case 398:
            this.DanmuListBorderThicknessTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 399:
            this.DanmuListBorderCornerCheckBox = ((System.Windows.Controls.CheckBox)(target));
            
            #line 2425 "..\..\..\..\UserControls\TycoonTabItem.xaml"
            this.DanmuListBorderCornerCheckBox.Click += new System.Windows.RoutedEventHandler(this.SurfaceCheckBox_Click);
            
            #line default
            #line hidden
            return;
            case 400:
            this.TycoonBannerStylePanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
