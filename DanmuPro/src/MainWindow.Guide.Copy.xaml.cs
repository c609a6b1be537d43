/*
 * Filters incoming danmu batches for three consumers (speech, sign-in and the record log), and
 * runs the main window's startup, the newbie guide and new-function pages, tab icon switching, the
 * ad bars and the tycoon and desktop list tabs. Each distribute method walks the same
 * List<ShowItem>, builds its own filtered copy and passes it on only when the matching handler
 * field is set. Window_Loaded fixes the start order: room info (which may connect at once), then
 * the new-function pages, then the guide, and the checks make at most one of those two overlays
 * appear at startup. The guide and the new-function pages share one pattern: a page index picks an
 * image and a fixed set of text positions, and finishing writes the model to its file with
 * Displayed set so it is not shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Calabash.Widget;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Handler;
using DanmuPro.Market;
using DanmuPro.Model;
using DanmuPro.ViewBLL;
using Newtonsoft.Json;
using Calabash.Platform.Model;
using System.Windows.Threading;
using Lanlerix.Monitor.UC;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        
        /// <summary>
        /// Builds the list to be spoken aloud and does nothing unless clientProxy is logged in.
        /// Chat items always pass. Gifts, follows and joins pass only when their speak flag is on
        /// and no enabled filter vetoes them. Any other item type is dropped. Each filter can only
        /// clear add, so the filters are independent and their order does not change the result.
        /// The handler gets the list together with settings.speakSetting, even when the list is
        /// empty.
        /// </summary>
        private void SpeakDanmuListDistribute(List<ShowItem> danmuList)
        {
            if(!clientProxy.IsLogin)
            {
                return;
            }
            List<ShowItem> showList = new List<ShowItem>();
            for(int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if(item.type == ShowItem.Type.Chat)
                {
                    showList.Add(item);
                }
                else if(item.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage sgm = item.danmu as SendGiftMessage;
                    // With gift speaking off, the whole gift branch is skipped, so every gift in
                    // the batch is dropped rather than passed through.
                    if(settings.FindSpeakGiftFlag())
                    {
                        bool add = true;
                        // With the VIP-only option on, a gift whose sender MainViewBLL.IsInViplist
                        // does not find is dropped.
                        if(settings.FindSpeakIsGiftVip() && !MainViewBLL.IsInViplist(sgm))
                        {
                            add = false;
                        }
                        // When role filtering is on, each checked role option removes gifts from
                        // that role. For example, with only the manager option checked, a gift
                        // from a MANAGER is dropped while AUDIENCE gifts still pass.
                        if(settings.FindSpeakIsGiftRole())
                        {
                            UserRole userRole = sgm.FromUser.Role;
                            if(settings.FindSpeakIsGiftManager() && userRole == UserRole.MANAGER)
                            {
                                add = false;
                            }
                            if(settings.FindSpeakIsGiftSuperManager() && userRole == UserRole.SUPERMANAGER)
                            {
                                add = false;
                            }
                            if(settings.FindSpeakIsGiftAudience() && userRole == UserRole.AUDIENCE)
                            {
                                add = false;
                            }
                        }
                        if(settings.FindSpeakIsGiftMinLevel())
                        {
                            // The minimum level is stored as JSON text in the settings and is
                            // parsed again for every gift. GradeBLL.GetGrade reduces that list
                            // plus clientProxy to one threshold. Example: with a threshold of 5, a
                            // sender at level 3 is dropped and a sender at level 5 or above is
                            // kept.
                            List<LevelModel> levels = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakGiftMinLevel());
                            // A sender without grade data cannot be compared, so it is dropped
                            // only when the threshold lies above GradeBLL.GetMinGrade for this
                            // client.
                            if(sgm.FromUser.Grade != null)
                            {
                                if(sgm.FromUser.Grade.Level < GradeBLL.GetGrade(levels, clientProxy))
                                {
                                    add = false;
                                }
                            }
                            else if(GradeBLL.GetGrade(levels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                            {
                                add = false;
                            }
                        }
                        // With the thank-paid-gifts option on, gifts flagged IsFree are dropped.
                        if(settings.FindSpeakThankPayGift() && sgm.IsFree)
                        {
                            add = false;
                        }

                        // Gifts whose HitTotal is false are never spoken, whatever the settings
                        // say. SignDanmuListDistribute and RecordLogDistribute keep exactly those
                        // gifts instead.
                        if (!sgm.HitTotal)
                        {
                            add = false;
                        }
                        if(add)
                        {
                            showList.Add(item);
                        }
                    }
                }
                else if(item.type == ShowItem.Type.Follow)
                {
                    FollowMessage follow = item.danmu as FollowMessage;
                    // Follow filtering mirrors the gift branch, but it has no VIP check and no
                    // free-gift check.
                    if(settings.FindSpeakFollowFlag())
                    {
                        bool add = true;

                        if (settings.FindSpeakIsFollowRole())
                        {
                            UserRole userRole = follow.FromUser.Role;
                            if (settings.FindSpeakIsFollowManager() && userRole == UserRole.MANAGER)
                            {
                                add = false;
                            }
                            if (settings.FindSpeakIsFollowSuperManager() && userRole == UserRole.SUPERMANAGER)
                            {
                                add = false;
                            }
                            if (settings.FindSpeakIsFollowAudience() && userRole == UserRole.AUDIENCE)
                            {
                                add = false;
                            }
                        }
                        if(settings.FindSpeakIsFollowMinLevel())
                        {
                            List<LevelModel> levels = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakFollowMinLevel());
                            if(follow.FromUser.Grade != null)
                            {
                                if(follow.FromUser.Grade.Level < GradeBLL.GetGrade(levels, clientProxy))
                                {
                                    add = false;
                                }
                            }
                            else if(GradeBLL.GetGrade(levels, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                            {
                                add = false;
                            }
                        }

                        if(add)
                        {
                            showList.Add(item);
                        }
                    }
                }
                else if(item.type == ShowItem.Type.Join)
                {
                    JoinRoomMessage join = item.danmu as JoinRoomMessage;
                    // Join filtering has the VIP, role and level checks of gifts. A sender without
                    // grade data, however, is dropped whenever the threshold is above 0, not above
                    // GetMinGrade.
                    if (settings.FindSpeakJoinFlag())
                    {
                        bool add = true;
                        if (settings.FindSpeakIsJoinVip() && !MainViewBLL.IsInViplist(join))
                        {
                            add = false;
                        }
                        if (settings.FindSpeakIsJoinRole())
                        {
                            UserRole userRole = join.FromUser.Role;
                            if (settings.FindSpeakIsJoinManager() && userRole == UserRole.MANAGER)
                            {
                                add = false;
                            }
                            if (settings.FindSpeakIsJoinSuperManager() && userRole == UserRole.SUPERMANAGER)
                            {
                                add = false;
                            }
                            if (settings.FindSpeakIsJoinAudience() && userRole == UserRole.AUDIENCE)
                            {
                                add = false;
                            }
                        }
                        if (settings.FindSpeakIsJoinMinLevel())
                        {
                            List<LevelModel> levels = CalabashTools.SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakJoinMinLevel());
                            if (join.FromUser.Grade != null)
                            {
                                if (join.FromUser.Grade.Level < GradeBLL.GetGrade(levels, clientProxy))
                                {
                                    add = false;
                                }
                            }
                            else if (GradeBLL.GetGrade(levels, clientProxy) > 0)
                            {
                                add = false;
                            }
                        }

                        if (add)
                        {
                            showList.Add(item);
                        }
                    }
                }
                
            }
            // speakDanmuListHandler is null until Window_Loaded creates it near its end, so
            // batches arriving earlier are filtered and then discarded.
            if(speakDanmuListHandler != null)
            {
                speakDanmuListHandler.OnDanmuListReceive(new SpeakMessageEventArgs(showList,settings.speakSetting));
            }
        }

        /// <summary>
        /// Passes every item except gifts whose HitTotal is true on to the sign-in handler, after
        /// converting them to SignInData. Unlike the speech path, it needs no login and checks no
        /// per-type settings.
        /// </summary>
        private void SignDanmuListDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage gift = item.danmu as SendGiftMessage;
                    if (!gift.HitTotal)
                    {
                        showList.Add(item);
                    } 
                }
                else
                {
                    showList.Add(item);
                }
            }
            // The sign-in switch is checked only after filtering, so when sign-in is off the
            // filtered list is simply discarded.
            if (!settings.signInSettingModel.ruleSetting.IsSignin)
            {
                return;
            }
            if (signInDanmuListHandler != null)
            {
                // _support.Convert runs only when a handler exists, so no SignInData is created
                // otherwise.
                List<SignInData> dataList = _support.Convert(showList);
                signInDanmuListHandler.OnDanmuListReceive(new SignInDanmuMessageEventArgs(dataList));
            }
        }

        /// <summary>
        /// Applies the same HitTotal gift rule as the sign-in path and hands the result to
        /// recordLogHandler when it is set. No setting and no login state is consulted.
        /// </summary>
        private void RecordLogDistribute(List<ShowItem> danmuList)
        {
            List<ShowItem> showList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem item = danmuList[i];
                if (item.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage gift = item.danmu as SendGiftMessage;
                    if (!gift.HitTotal)
                    {
                        showList.Add(item);
                    }
                }
                else
                {
                    showList.Add(item);
                }
            }
            if (recordLogHandler != null)
            {
                recordLogHandler.OnDanmuListReceive(new RecordLogMessageEventArgs(showList));
            }
        }


        /// <summary>
        /// Runs the startup steps in a fixed order. InitTycoonModeInfo must come before
        /// InitDesktopModeInfo, because the desktop tabs are inserted from index 2, after the
        /// tycoon tab placed at index 1. InitRoomInfo runs before the guide methods and connects at
        /// once only when auto-connect is on and both guide models are already Displayed. Otherwise
        /// the connect waits until the pending overlay is closed.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshLoginNameSync();
            RefreshVersionInfo();
            RefreshRoomInfo();

            InitSignIn();

            InitScanPicControl();     
            CheckUpdateAuto();

            InitTycoonModeInfo();
            InitDesktopModeInfo();
            InitOBSModeInfo();
            InitFullModeInfo();

            InitRoomInfo();
            InitLevelDict();
            InitSpeakAndReadInfo();
            InitList(LoginProxy);

            // Called without await, so the later startup steps do not wait for it.
            _support.CheckInitialStartupAsync();

            // The two guide entry points exclude each other: AutoNewFunctionGuide returns while
            // the guide is still unseen, and AutoNewbieGuide returns once it has been seen or is
            // absent.
            AutoNewFunctionGuide();
            
            AutoNewbieGuide();



            RefreshNotifyAsync(RefreshNotify);
            InitAdvBar();

            LoadMarketAsync();
            // MarketProxy can be null here. Caching and the template-removed callback are set up
            // only when it exists.
            if(MarketProxy != null)
            {
                MarketProxy.StartCacheAllAsync();
                MarketProxy.LocalTemplate.RegisteTemplateRemoveEvent(OnTemplateRemoved);
            }
            // The speech handler is created only at this point, so danmu handled before this line
            // reaches no speech handler.
            speakDanmuListHandler = new SpeakDanmuListHandler(this, OtherProxy);
            hotkeyEventHandler = new HotKeyEventHandler(this, OtherProxy);

            RefreshManagerID();
        }

        /// <summary>
        /// Shows page 1 of the new-function pages only when the newbie guide is absent or already
        /// seen, and the new-function model exists and has not been seen.
        /// </summary>
        private void AutoNewFunctionGuide()
        {
            if(_guideModel != null && !_guideModel.Displayed)
            {
                return;
            }
            if(_newFunctionModel == null || _newFunctionModel.Displayed)
            {
                return;
            }
            newIndex = 1;
            RefreshNewFunctionContents(newIndex);
        }

        /// <summary>
        /// No upper bound is checked here. RefreshNewFunctionContents hides this button once the
        /// index reaches totalNew, which stops the index from going past it.
        /// </summary>
        private void NewNextButton_Click(object sender, RoutedEventArgs e)
        {
            newIndex++;
            RefreshNewFunctionContents(newIndex);
        }

        private void NewCompleteButton_Click(object sender, RoutedEventArgs e)
        {
            SaveNewFunctionSetting();
        }

        /// <summary>
        /// Closes the overlay and writes the model to NEW_FUNCTION_PATH with Displayed = true, so
        /// the pages are skipped on the next start. It then connects if auto-connect is on, because
        /// InitRoomInfo skipped the connect while these pages were pending.
        /// </summary>
        private void SaveNewFunctionSetting()
        {
            NewFunctionGrid.Visibility = Visibility.Hidden;
            MainGrid.Visibility = Visibility.Visible;
            if(_newFunctionModel != null)
            {
                _newFunctionModel.Displayed = true;
                CalabashTools.FileIO.Write2File(DanmuConfig.NEW_FUNCTION_PATH,
                    CalabashTools.SerializeJson<GuideModel>.ConvertJson(_newFunctionModel),false);
            }
            if (settings.roomSetting.ConnectAuto)
            {
                Connect();
            }
        }

        /// <summary>
        /// Shows one page of the new-function overlay. The image comes from
        /// Images/NewFunction/new{index}.jpg, and the TextBlocks in NewContentGrid are filled in
        /// child order from GetNewContents, with leftover blocks cleared. Example: with totalNew at
        /// 2, page 1 shows only Next and page 2 shows only Complete.
        /// </summary>
        private void RefreshNewFunctionContents(int index)
        {
            NewFunctionGrid.Visibility = Visibility.Visible;
            MainGrid.Visibility = Visibility.Hidden;
            NewNextButton.Visibility = index < totalNew ? Visibility.Visible : Visibility.Collapsed;
            NewCompleteButton.Visibility = index < totalNew ? Visibility.Collapsed : Visibility.Visible;
            NewImage.Source = new BitmapImage(new Uri(string.Format("Images/NewFunction/new{0}.jpg", index), UriKind.Relative));
            // Any exception while building or filling the texts is caught and ignored. An example
            // is a model list shorter than the entries GetNewContents reads. In that case
            // GetNewContents throws before anything is written, and the blocks keep their earlier
            // text.
            try
            {
                List<TextModel> list = GetNewContents(index);
                for (int i = 0; i < NewContentGrid.Children.Count; i++)
                {
                    var obj = NewContentGrid.Children[i] as TextBlock;
                    if (i < list.Count)
                    {
                        obj.Text = list[i].Text;
                        obj.Margin = new Thickness(list[i].MarginLeft, list[i].MarginTop, 0, 0);
                    }
                    else
                    {
                        obj.Text = "";
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Maps a page number to texts at fixed left and top margins. Page 1 reads List entries 0
        /// to 3 and page 2 reads entries 4 to 7, so the model needs at least 8 entries. Any other
        /// page returns an empty list, which clears every text block.
        /// </summary>
        private List<TextModel> GetNewContents(int index)
        {
            List<TextModel> list = new List<TextModel>();
            switch (index)
            {
                case 1:
                    {
                        list.Add(new TextModel() { Text = _newFunctionModel.List[0].Content, MarginLeft = 597, MarginTop = 101 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[1].Content, MarginLeft = 430, MarginTop = 136 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[2].Content, MarginLeft = 411, MarginTop = 235 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[3].Content, MarginLeft = 55, MarginTop = 55 });
                    }
                    break;
                case 2:
                    {
                        list.Add(new TextModel() { Text = _newFunctionModel.List[4].Content, MarginLeft = 38, MarginTop = 336 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[5].Content, MarginLeft = 191, MarginTop = 175 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[6].Content, MarginLeft = 360, MarginTop = 30 });
                        list.Add(new TextModel() { Text = _newFunctionModel.List[7].Content, MarginLeft = 480, MarginTop = 102 });
                    }
                    break;
            }
            return list;
        }

        /// <summary>
        /// Reloads the guide model from DanmuConfig.GUIDE_QUERY_URL for _check.getGuid() and
        /// restarts at page 1, whatever Displayed says. A null result still overwrites _guideModel.
        /// isAutoGuide is left untouched, so closing this guide connects only if isAutoGuide was
        /// already set.
        /// </summary>
        private void ManualNewbieGuide()
        {
            InitGuideModel();
            _guideModel = DanmuPro.BLL.AppBLL.GetGuideModel(DanmuConfig.GUIDE_QUERY_URL, _check.getGuid());
            if(_guideModel == null)
            {
                return;
            }
            guideIndex = 1;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// Startup entry for the guide. It shows page 1 only when a model is loaded and not yet
        /// Displayed, and it sets isAutoGuide so that SaveGuideSetting may connect afterwards.
        /// </summary>
        private void AutoNewbieGuide()
        {
            InitGuideModel();
            if (_guideModel == null || _guideModel.Displayed)
            {
                return;
            }
            isAutoGuide = true;
            guideIndex = 1;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// Only resets the overlays to the main view; it loads no model.
        /// </summary>
        private void InitGuideModel()
        {
            GuideGrid.Visibility = Visibility.Hidden;
            MainGrid.Visibility = Visibility.Visible;
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            guideIndex++;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// Jumps to page 10, the last page GetContents knows. There Next and Skip are hidden and
        /// Complete is shown.
        /// </summary>
        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            guideIndex = 10;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// Switches from the page view to the completion panel showing _guideModel.PlayTimes. The
        /// model is saved only later, when KnowButton is clicked.
        /// </summary>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            PlayTimesTextBlock.Text = _guideModel.PlayTimes.ToString();
            ShowGrid.Visibility = Visibility.Hidden;
            CompleteGrid.Visibility = Visibility.Visible;
        }

        private void KnowButton_Click(object sender, RoutedEventArgs e)
        {
            SaveGuideSetting();
        }

        /// <summary>
        /// Marks both the guide model and the new-function model as Displayed and writes each to
        /// its own file, so finishing the guide also suppresses the new-function pages. Connect
        /// runs only for an automatically started guide with auto-connect on.
        /// </summary>
        private void SaveGuideSetting()
        {
            GuideGrid.Visibility = Visibility.Hidden;
            MainGrid.Visibility = Visibility.Visible;
            if(_guideModel != null)
            {
                _guideModel.Displayed = true;
                CalabashTools.FileIO.Write2File(DanmuConfig.GUIDE_PATH, 
                    CalabashTools.SerializeJson<GuideModel>.ConvertJson(_guideModel),false);
            }
            if(_newFunctionModel != null)
            {
                _newFunctionModel.Displayed = true;
                CalabashTools.FileIO.Write2File(DanmuConfig.NEW_FUNCTION_PATH,
                    CalabashTools.SerializeJson<GuideModel>.ConvertJson(_newFunctionModel), false);
            }
            if (settings.roomSetting.ConnectAuto && isAutoGuide)
            {
                Connect();
            }
        }

        /// <summary>
        /// Follows the pattern of RefreshNewFunctionContents with a fixed last page of 10: pages 1
        /// to 9 show Next and Skip, and page 10 shows Complete. ShowGrid is made visible and
        /// CompleteGrid hidden, so the page view is shown rather than the completion panel.
        /// </summary>
        private void RefreshContents(int index)
        {
            GuideGrid.Visibility = Visibility.Visible;
            MainGrid.Visibility = Visibility.Hidden;
            ShowGrid.Visibility = Visibility.Visible;
            CompleteGrid.Visibility = Visibility.Hidden;

            NextButton.Visibility = index < 10 ? Visibility.Visible : Visibility.Collapsed;
            SkipButton.Visibility = index < 10 ? Visibility.Visible : Visibility.Collapsed;
            CompleteButton.Visibility = index < 10 ? Visibility.Collapsed : Visibility.Visible;
            GuideImage.Source = new BitmapImage(new Uri(string.Format("Images/Guide/guide{0}.jpg", index), UriKind.Relative));
            try
            {
                List<TextModel> list = GetContents(index);
                for (int i = 0; i < ContentGrid.Children.Count; i++)
                {
                    var obj = ContentGrid.Children[i] as TextBlock;
                    if (i < list.Count)
                    {
                        obj.Text = list[i].Text;
                        obj.Margin = new Thickness(list[i].MarginLeft, list[i].MarginTop, 0, 0);
                    }
                    else
                    {
                        obj.Text = "";
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Each page reads a fixed, consecutive slice of _guideModel.List and places each text at a
        /// fixed left and top margin. The slices cover entries 0 to 31, so the model needs 32
        /// entries. Example: page 4 reads entries 10 to 12. Page numbers outside 1 to 10 give an
        /// empty list.
        /// </summary>
        private List<TextModel> GetContents(int index)
        {
            List<TextModel> list = new List<TextModel>();
            switch (index)
            {
                case 1:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[0].Content, MarginLeft = 220, MarginTop = 220 });
                        list.Add(new TextModel() { Text = _guideModel.List[1].Content, MarginLeft = 382, MarginTop = 91 });
                        list.Add(new TextModel() { Text = _guideModel.List[2].Content, MarginLeft = 510, MarginTop = 220 });
                        list.Add(new TextModel() { Text = _guideModel.List[3].Content, MarginLeft = 668, MarginTop = 444 });
                    }
                    break;
                case 2:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[4].Content, MarginLeft = 27, MarginTop = 197 });
                        list.Add(new TextModel() { Text = _guideModel.List[5].Content, MarginLeft = 526, MarginTop = 173 });
                    }
                    break;
                case 3:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[6].Content, MarginLeft = 597, MarginTop = 101 });
                        list.Add(new TextModel() { Text = _guideModel.List[7].Content, MarginLeft = 430, MarginTop = 136 });
                        list.Add(new TextModel() { Text = _guideModel.List[8].Content, MarginLeft = 411, MarginTop = 235 });
                        list.Add(new TextModel() { Text = _guideModel.List[9].Content, MarginLeft = 55, MarginTop = 55 });
                    }
                    break;
                case 4:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[10].Content, MarginLeft = 359, MarginTop = 212 });
                        list.Add(new TextModel() { Text = _guideModel.List[11].Content, MarginLeft = 568, MarginTop = 168 });
                        list.Add(new TextModel() { Text = _guideModel.List[12].Content, MarginLeft = 686, MarginTop = 247 });
                    }
                    break;
                case 5:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[13].Content, MarginLeft = 30, MarginTop = 102 });
                        list.Add(new TextModel() { Text = _guideModel.List[14].Content, MarginLeft = 213, MarginTop = 277 });
                        list.Add(new TextModel() { Text = _guideModel.List[15].Content, MarginLeft = 523, MarginTop = 288 });
                    }
                    break;
                case 6:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[16].Content, MarginLeft = 41, MarginTop = 304 });
                        list.Add(new TextModel() { Text = _guideModel.List[17].Content, MarginLeft = 495, MarginTop = 278 });
                    }
                    break;
                case 7:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[18].Content, MarginLeft = 41, MarginTop = 355 });
                        list.Add(new TextModel() { Text = _guideModel.List[19].Content, MarginLeft = 107, MarginTop = 54 });
                        list.Add(new TextModel() { Text = _guideModel.List[20].Content, MarginLeft = 292, MarginTop = 297 });
                        list.Add(new TextModel() { Text = _guideModel.List[21].Content, MarginLeft = 502, MarginTop = 54 });
                    }
                    break;
                case 8:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[22].Content, MarginLeft = 32, MarginTop = 253 });
                        list.Add(new TextModel() { Text = _guideModel.List[23].Content, MarginLeft = 354, MarginTop = 202 });
                        list.Add(new TextModel() { Text = _guideModel.List[24].Content, MarginLeft = 563, MarginTop = 374 });
                        list.Add(new TextModel() { Text = _guideModel.List[25].Content, MarginLeft = 398, MarginTop = 102 });
                    }
                    break;
                case 9:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[26].Content, MarginLeft = 38, MarginTop = 336 });
                        list.Add(new TextModel() { Text = _guideModel.List[27].Content, MarginLeft = 191, MarginTop = 175 });
                        list.Add(new TextModel() { Text = _guideModel.List[28].Content, MarginLeft = 360, MarginTop = 30 });
                        list.Add(new TextModel() { Text = _guideModel.List[29].Content, MarginLeft = 480, MarginTop = 102 });
                    }
                    break;
                case 10:
                    {
                        list.Add(new TextModel() { Text = _guideModel.List[30].Content, MarginLeft = 617, MarginTop = 18 });
                        list.Add(new TextModel() { Text = _guideModel.List[31].Content, MarginLeft = 777, MarginTop = 131 });
                    }
                    break;
            }
            return list;
        }

        /// <summary>
        /// Swaps the tab background images: the newly selected tab gets its selected icon, and the
        /// tab recorded by PreviewMouseDown gets its unselected icon back. A negative index or an
        /// unchanged selection returns early.
        /// </summary>
        private void MainTitleTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            int now = MainTitleTabControl.SelectedIndex;
            if(now < 0)
            {
                return;
            }
            if(_lastSelectedIndex == now)
            {
                return;
            }
            var nowItem = MainTitleTabControl.SelectedItem as TabItem;
            var obj = nowItem.Header;
            if (obj == null)
            {
                return;
            }
            (nowItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabSelectedIcon(obj.ToString()), UriKind.Absolute));
            // A negative _lastSelectedIndex means no tab was selected at the last mouse press, so
            // there is no previous icon to reset.
            if (_lastSelectedIndex < 0)
            {
                return;
            }
            TabItem lastItem = MainTitleTabControl.Items.GetItemAt(_lastSelectedIndex) as TabItem;
            var obj1 = lastItem.Header;
            if (obj1 == null)
            {
                return;
            }
            (lastItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabUnselectedIcon(obj1.ToString()), UriKind.Absolute));
        }

        /// <summary>
        /// Records the selection before a mouse click changes it, and SelectionChanged uses this as
        /// the previous tab. Only mouse presses update it.
        /// </summary>
        private void MainTitleTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _lastSelectedIndex = MainTitleTabControl.SelectedIndex;
        }

        /// <summary>
        /// Hovering shows the selected icon as a highlight. MouseLeave restores the unselected icon
        /// afterwards.
        /// </summary>
        private void MainTitleTabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is TabItem)
            {
                TabItem item = sender as TabItem;
                var obj = item.Header;
                if (obj == null)
                {
                    return;
                }
                (item.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabSelectedIcon(obj.ToString()), UriKind.Absolute));
            }
        }

        private void MainTitleTabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is TabItem)
            {
                TabItem item = sender as TabItem;
                // A selected tab keeps its selected icon after the pointer leaves.
                if (item.IsSelected)
                {
                    return;
                }
                var obj = item.Header;
                if (obj == null)
                {
                    return;
                }
                (item.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabUnselectedIcon(obj.ToString()), UriKind.Absolute));
            }
        }

        /// <summary>
        /// The version text is a fixed value written in code.
        /// </summary>
        private void RefreshVersionInfo()
        {
            CheckVersionTextBlock.Text = string.Format("版本号：{0}", "5.5.4");
        }

        /// <summary>
        /// The logo is loaded from a relative URI that PlatformBLL gives for room.PlatformId.
        /// </summary>
        private void RefreshRoomInfo()
        {
            MainPlatformLogoImage.Source = new BitmapImage(new Uri(PlatformBLL.GetLogopathByPlatform(room.PlatformId), UriKind.Relative));
            MainRoomNameTextBlock.Text = room.RoomName;
        }

        private void InitLevelDict()
        {
            MainViewBLL.InitLevelDict(clientProxy);
        }

        /// <summary>
        /// The pause/resume button starts disabled, with the no-click style. This method reads
        /// Displayed on both guide models, so both must be loaded before it runs.
        /// </summary>
        private void InitRoomInfo()
        {
            PauseResumeButton.IsEnabled = false;
            PauseResumeButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;

            ConnectAutoCheckBox.IsChecked = settings.roomSetting.ConnectAuto;
            if (settings.roomSetting.ConnectAuto && _guideModel.Displayed && _newFunctionModel.Displayed)
            {
                Connect();
            }
        }

        /// <summary>
        /// Sizes the notice area from the logo height and appends an AdvBar built from
        /// _roomAdvJson. Example: a logo 40 high gives 103 + 29 - 40 = 92 pixels, which PixelsBLL
        /// converts to device-independent units. Closing the bar sets the notice height to 135.
        /// </summary>
        private void InitAdvBar()
        {
            // ActualHeight is cast to int, so the fraction is dropped; for example, 40.6 counts as
            // 40.
            MainRoomNoticeScrollViewer.Height = CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(103 + 29 - (int)MainPlatformLogoImage.ActualHeight);
            AdvBar _AdvBar = new AdvBar(_roomAdvJson);
            _AdvBar.Margin = new Thickness(-15, 0, 0, 0);
            _AdvBar.textBlock.Padding = new Thickness(8, 0, 0, 0);
            _AdvBar.OnCloseClickEvent+=()=>{
                MainRoomNoticeScrollViewer.Height = 135;
            };
            MainRoomStackPanel.Children.Add(_AdvBar);
        }

        /// <summary>
        /// 刷新初始化时的广告条高度
        /// </summary>
        /// <param name="height"></param>
        private void RefreshInitAdvBarHeight(double height)
        {
            MainRoomNoticeScrollViewer.Height = CalabashTools.PixelsBLL.ConvertPixelsToDIPixels(103 + 29 - (int)height);
        }

        /// <summary>
        /// Keeps the notice height in step with the logo, using the same formula as InitAdvBar. A
        /// later size change also replaces the 135 set when the bar was closed.
        /// </summary>
        private void MainPlatformLogoImage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshInitAdvBarHeight(MainPlatformLogoImage.ActualHeight);
        }

        private void InitTycoonModeInfo()
        {
            if(settings == null)
            {
                return;
            }
            InitTycoonListInfo();
        }

        /// <summary>
        /// Inserts a single tab for the tycoon setting at position 1 of DeskdalneLorListTab,
        /// passing 4 as GetNewTabItem's third argument where the desktop list tabs pass 1. The add
        /// tab is hidden once the control holds 10 or more items.
        /// </summary>
        private void InitTycoonListInfo()
        {
            if(settings == null || settings.tycoonSetting == null || settings.tycoonSetting.tycoonSetting == null)
            {
                return;
            }
            ItemCollection tempItems = DeskdalneLorListTab.Items;
            TycoonSettingModel.TycoonSetting model = settings.tycoonSetting.tycoonSetting;
            TabItem item = GetNewTabItem(model.Name, model.Guid, 4);
            tempItems.Insert(1, item);
            if (DeskdalneLorListTab.Items.Count >= 10)
            {
                DeskdalneLorListAddTabItem.Visibility = Visibility.Hidden;
            }
            else
            {
                DeskdalneLorListAddTabItem.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Does nothing when settings is null. Otherwise it fills the overview, the list tabs and
        /// the overview banner, in that order.
        /// </summary>
        private void InitDesktopModeInfo()
        {
            if (settings != null)
            {
                BindDesktopOverviewInfo();
                InitDesktopListInfo();
                InitAdvBarDesktopTotal();
            }
        }

        /// <summary>
        /// Fills the summary list and its counts through MainViewBLL, then logs success when a
        /// logger exists.
        /// </summary>
        private void BindDesktopOverviewInfo()
        {
            MainViewBLL.InitSummaryList(this, settings);
            MainViewBLL.CountListNumber(this, settings);
            if (_logger != null)
            {
                _logger.LogTableInfo(string.Format("初始化桌面模式列表总览成功"), _typeFullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Adds a banner to the desktop overview only when TycoonProxy's banner data holds a
        /// non-empty text for key 1001. A missing key, a null value or an empty text adds nothing.
        /// </summary>
        private void InitAdvBarDesktopTotal()
        {
            string adv ="";
            if (TycoonProxy.Instance().tycoonBannerData.ContainsKey(1001))
            {
                adv = TycoonProxy.Instance().tycoonBannerData[1001];
            }
            if (adv == null || adv == "")
            {
                return;
            }
            AdvBar _AdvBar = new AdvBar(adv);
            _AdvBar.Margin = new Thickness(-15, 0, 0, -4);
            _AdvBar.textBlock.Padding = new Thickness(8, 0, 0, 0);

            DesktopTotalStackPanel.Children.Add(_AdvBar);
        }

        /// <summary>
        /// Inserts one tab per desktop list, in settings order, starting at index 2, so list i
        /// lands at position i + 2. For example, three lists take positions 2, 3 and 4. The add tab
        /// is then shown or hidden by the same 10-item limit.
        /// </summary>
        private void InitDesktopListInfo()
        {
            if(settings == null || settings.desktopSetting == null
                || settings.desktopSetting.desktopListSetting == null)
            {
                return;
            }
            ItemCollection tempItems = DeskdalneLorListTab.Items;
            for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                var model = settings.desktopSetting.desktopListSetting.list[i];
                TabItem item = GetNewTabItem(model.Name, model.Guid, 1);
                tempItems.Insert(i + 2, item);
            }
            
            if(DeskdalneLorListTab.Items.Count >= 10)
            {
                DeskdalneLorListAddTabItem.Visibility = Visibility.Hidden;
            }
            else
            {
                DeskdalneLorListAddTabItem.Visibility = Visibility.Visible;
            }
            if (_logger != null)
            {
                _logger.LogTableInfo(string.Format("初始化桌面模式tabItem标签成功"), _typeFullName, MethodBase.GetCurrentMethod().Name);
            }   
        }

        /// <summary>
        /// Mirrors InitDesktopModeInfo for OBS mode and does nothing when settings is null.
        /// </summary>
        private void InitOBSModeInfo()
        {
            if (settings != null)
            {
                BindOBSOverviewInfo();
                InitOBSListInfo();
            }
        }
    }
}
