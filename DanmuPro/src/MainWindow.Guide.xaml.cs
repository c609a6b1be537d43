/*
 * Filters incoming danmu lists and passes them to the speech, sign-in and log handlers, sets up
 * the main window when it loads, and runs two paged guide overlays over the main view. Each
 * distribute method builds a new list from the input and gives it to its handler only when that
 * handler has been created. Window_Loaded calls the init methods in a fixed order, and the desktop
 * tab indices depend on the tycoon tab being inserted first. The guides keep their page in
 * guideIndex and newIndex and, when finished, write a Displayed flag to a JSON file so they do not
 * open again. Tab icons swap between selected and unselected images, using _lastSelectedIndex to
 * know which tab was active before a click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalabashTools;
using Calabash.Tools.Model;
using DanmuPro.Conf;
using Calabash.Widget;
using Calabash.Transport.Client;
using DanmuPro.Model;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Reflection;
using DanmuPro.ViewBLL;
using System.Windows.Interop;
using DanmuPro.Distribute;
using System.Windows.Media.Effects;
using DanmuPro.BLL;
using System.Net.Security;
using Calabash.Platform.Model;
using Calabash.Protocol.Daemon;
using Calabash.Protocol.GameCapture;
using DanmuPro.Handler;

namespace DanmuPro
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 发送弹幕数据到有对应进程的模拟器插件
        /// </summary>
        /// <param name="danmuList"></param>
        private void SpeakDanmuListDistribute(List<ShowItem> danmuList)
        {
            // When no one is logged in, nothing is filtered and the speech handler gets no call at
            // all, not even an empty list.
            if (!clientProxy.IsLogin)
            {
                return;
            }

            // Only items that pass every check for their type end up here. Types other than Chat,
            // Gift, Follow and Join match no branch below and are dropped.
            List<ShowItem> resultList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem danmuShowItem = danmuList[i];
                // Chat items always pass and skip every setting check.
                if (danmuShowItem.type == ShowItem.Type.Chat)
                {
                    resultList.Add(danmuShowItem);
                    continue;
                }

                // Gift items start as allowed, and each enabled rule below can only clear
                // speakFlag, never set it again. An item is spoken only when all enabled rules
                // pass.
                if (danmuShowItem.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage giftMessageDanmu = danmuShowItem.danmu as SendGiftMessage;
                    // With the gift speech switch off, every gift is dropped before its fields are
                    // read.
                    if (!settings.FindSpeakGiftFlag())
                    {
                        continue;
                    }

                    bool speakFlag = true;
                    //贵宾
                    if (settings.FindSpeakIsGiftVip() && !MainViewBLL.IsInViplist(giftMessageDanmu))
                    {
                        speakFlag = false;
                    }

                    //角色
                    if (settings.FindSpeakIsGiftRole())
                    {
                        // This cast assumes every gift message is a UserDanmu. A ticked role
                        // setting blocks that role, so ticking both manager boxes leaves only
                        // ordinary users.
                        UserRole userRole = (giftMessageDanmu as UserDanmu).FromUser.Role;
                        if (settings.FindSpeakIsGiftManager() && userRole == UserRole.MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsGiftSuperManager() && userRole == UserRole.SUPER_MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsGiftAudience() && userRole == UserRole.USER)
                        {
                            speakFlag = false;
                        }
                    }

                    //等级
                    if (settings.FindSpeakIsGiftMinLevel())
                    {
                        // The level threshold is stored as a JSON list of LevelModel, and
                        // GradeBLL.GetGrade turns it into one number for this client. With a
                        // threshold of 5, a sender at level 3 is blocked and a sender at level 5
                        // passes.
                        List<LevelModel> grades = SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakGiftMinLevel());
                        if ((giftMessageDanmu as UserDanmu).FromUser.Grade != null)
                        {
                            if ((giftMessageDanmu as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(grades, clientProxy))
                            {
                                speakFlag = false;
                            }
                        }
                        else
                        {
                            // A sender with no grade is treated as being at the platform minimum.
                            // It is blocked only when the threshold is above GradeBLL.GetMinGrade.
                            if (GradeBLL.GetGrade(grades, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                            {
                                speakFlag = false;
                            }
                        }
                    }

                    // With this setting on, free gifts are blocked and only paid gifts are
                    // thanked.
                    if (settings.FindSpeakThankPayGift() && giftMessageDanmu.IsFree)
                    {
                        speakFlag = false;
                    }

                    // Only gifts with HitTotal set are spoken. The sign-in and log paths below
                    // keep only the gifts where it is false, so each gift goes down one path or
                    // the other.
                    if (!giftMessageDanmu.HitTotal)
                    {
                        speakFlag = false;
                    }

                    if (speakFlag)
                    {
                        resultList.Add(danmuShowItem);
                    }

                    continue;
                }

                // Follow items use the same gift rules for role and level, but there is no VIP,
                // free-gift or HitTotal check.
                if (danmuShowItem.type == ShowItem.Type.Follow)
                {
                    FollowMessage followMessageDanmu = danmuShowItem.danmu as FollowMessage;
                    if (!settings.FindSpeakFollowFlag())
                    {
                        continue;
                    }

                    bool speakFlag = true;
                    //角色
                    if (settings.FindSpeakIsFollowRole())
                    {
                        UserRole userRole = (followMessageDanmu as UserDanmu).FromUser.Role;
                        if (settings.FindSpeakIsFollowManager() && userRole == UserRole.MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsFollowSuperManager() && userRole == UserRole.SUPER_MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsFollowAudience() && userRole == UserRole.USER)
                        {
                            speakFlag = false;
                        }
                    }

                    //等级
                    if (settings.FindSpeakIsFollowMinLevel())
                    {
                        List<LevelModel> grades = SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakFollowMinLevel());
                        if ((followMessageDanmu as UserDanmu).FromUser.Grade != null)
                        {
                            if ((followMessageDanmu as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(grades, clientProxy))
                            {
                                speakFlag = false;
                            }
                        }
                        else
                        {
                            if (GradeBLL.GetGrade(grades, clientProxy) > GradeBLL.GetMinGrade(clientProxy))
                            {
                                speakFlag = false;
                            }
                        }
                    }

                    if (speakFlag)
                    {
                        resultList.Add(danmuShowItem);
                    }

                    continue;
                }

                // Join items have the VIP, role and level checks. A sender with no grade is
                // compared with 0 here, not with GradeBLL.GetMinGrade.
                if (danmuShowItem.type == ShowItem.Type.Join)
                {
                    JoinRoomMessage joinRoomMessageDanmu = danmuShowItem.danmu as JoinRoomMessage;
                    if (!settings.FindSpeakJoinFlag())
                    {
                        continue;
                    }

                    bool speakFlag = true;
                    //贵宾
                    if (settings.FindSpeakIsJoinVip() && !MainViewBLL.IsInViplist(joinRoomMessageDanmu))
                    {
                        speakFlag = false;
                    }

                    //角色
                    if (settings.FindSpeakIsJoinRole())
                    {
                        UserRole userRole = (joinRoomMessageDanmu as UserDanmu).FromUser.Role;
                        if (settings.FindSpeakIsJoinManager() && userRole == UserRole.MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsJoinSuperManager() && userRole == UserRole.SUPER_MANAGER)
                        {
                            speakFlag = false;
                        }
                        if (settings.FindSpeakIsJoinAudience() && userRole == UserRole.USER)
                        {
                            speakFlag = false;
                        }
                    }

                    //等级
                    if (settings.FindSpeakIsJoinMinLevel())
                    {
                        List<LevelModel> grades = SerializeJson<List<LevelModel>>.Instance(settings.FindSpeakJoinMinLevel());
                        if ((joinRoomMessageDanmu as UserDanmu).FromUser.Grade != null)
                        {
                            if ((joinRoomMessageDanmu as UserDanmu).FromUser.Grade.Level < GradeBLL.GetGrade(grades, clientProxy))
                            {
                                speakFlag = false;
                            }
                        }
                        else
                        {
                            // With no grade, any threshold above 0 blocks the join message.
                            if (GradeBLL.GetGrade(grades, clientProxy) > 0)
                            {
                                speakFlag = false;
                            }
                        }
                    }

                    if (speakFlag)
                    {
                        resultList.Add(danmuShowItem);
                    }

                    continue;
                }
            }

            // The handler is created at the end of Window_Loaded, so lists that arrive before then
            // are filtered and then thrown away.
            if (speakDanmuListHandler != null)
            {
                speakDanmuListHandler.OnDanmuListReceive(new SpeakMessageEventArgs(resultList, settings.speakSetting));
            }
        }

        /// <summary>
        /// 发送弹幕数据到签到
        /// </summary>
        /// <param name="danmuList"></param>
        private void SignDanmuListDistribute(List<ShowItem> danmuList)
        {
            // Keeps every non-gift item, plus the gifts whose HitTotal is false.
            List<ShowItem> newMessageList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem danmuShowItem = danmuList[i];
                if (danmuShowItem.type != ShowItem.Type.Gift)
                {
                    newMessageList.Add(danmuShowItem);
                    continue;
                }
                SendGiftMessage giftMessageDanmu = danmuShowItem.danmu as SendGiftMessage;
                // This cast assumes gift items carry a SendGiftMessage.
                if (!giftMessageDanmu.HitTotal)
                {
                    newMessageList.Add(danmuShowItem);
                }
            }

            //签到规则
            if (!settings.signInSettingModel.ruleSetting.IsSignin)
            {
                return;
            }

            if (signInDanmuListHandler != null)
            {
                // The sign-in handler gets the items only after _support.Convert has turned them
                // into its own format.
                signInDanmuListHandler.OnDanmuListReceive(new SignInDanmuMessageEventArgs(_support.Convert(newMessageList)));
            }
        }

        private void RecordLogDistribute(List<ShowItem> danmuList)
        {
            // Uses the same rule as the sign-in path: all non-gift items, and only the gifts whose
            // HitTotal is false.
            List<ShowItem> newMessageList = new List<ShowItem>();
            for (int i = 0; i < danmuList.Count; i++)
            {
                ShowItem danmuShowItem = danmuList[i];
                if (danmuShowItem.type != ShowItem.Type.Gift)
                {
                    newMessageList.Add(danmuShowItem);
                    continue;
                }
                SendGiftMessage giftMessageDanmu = danmuShowItem.danmu as SendGiftMessage;
                if (!giftMessageDanmu.HitTotal)
                {
                    newMessageList.Add(danmuShowItem);
                }
            }

            if (recordLogHandler != null)
            {
                recordLogHandler.OnDanmuListReceive(new RecordLogMessageEventArgs(newMessageList));
            }
        }

        /// <summary>
        /// The order matters. RefreshRoomInfo sets the platform logo, whose height InitAdvBar reads
        /// later. InitTycoonModeInfo inserts the tab at index 1 before InitDesktopModeInfo inserts
        /// at index 2 and after.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshLoginNameSync();
            RefreshVersionInfo();
            RefreshRoomInfo();

            //签到
            InitSignIn();

            //扫码支付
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

            // This call's result is not awaited, so startup goes on while it runs.
            _support.CheckInitialStartupAsync();

            // The new-function guide is checked before the newbie guide. It gives way while the
            // newbie guide is still pending, and finishing the newbie guide marks both as shown.
            AutoNewFunctionGuide();
            AutoNewbieGuide();

            //请求提醒按钮
            RefreshNotifyAsync(new HttpResponseHandler(RefreshNotify));

            //顶部Banner
            InitAdvBar();

            //加载装饰市场
            LoadMarketAsync();
            // Marketplace caching and the template removal callback are set up only when
            // MarketProxy exists.
            if (MarketProxy != null)
            {
                MarketProxy.StartCacheAllAsync();
                MarketProxy.LocalTemplate.RegisteTemplateRemoveEvent(OnTemplateRemoved);
            }

            // The speech and hotkey handlers are created only now. Until then
            // SpeakDanmuListDistribute finds speakDanmuListHandler null and sends nothing.
            speakDanmuListHandler = new SpeakDanmuListHandler(this, OtherProxy);

            hotkeyEventHandler = new HotKeyEventHandler(this, OtherProxy);

            RefreshManagerID();
            DeleteDownloadFile();
        }

        #region 新功能引导

        /// <summary>
        /// 判断是否自动弹出新功能
        /// </summary>
        private void AutoNewFunctionGuide()
        {
            // A newbie guide that has not been shown yet takes priority, so the new-function pages
            // stay hidden until it has been completed.
            if (_guideModel != null && !_guideModel.Displayed)
            {
                return;
            }

            // Opens nothing when there is no new-function model or it is already marked as shown.
            if (_newFunctionModel == null || _newFunctionModel.Displayed)
            {
                return;
            }

            newIndex = 1;
            RefreshNewFunctionContents(newIndex);
        }

        /// <summary>
        /// 下一项内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewNextButton_Click(object sender, RoutedEventArgs e)
        {
            // The index is not clamped here. The Next button is hidden on the last page (index
            // equal to totalNew), and that is what stops it going past.
            newIndex += 1;

            RefreshNewFunctionContents(newIndex);
        }

        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewCompleteButton_Click(object sender, RoutedEventArgs e)
        {
            SaveNewFunctionSetting();
        }

        /// <summary>
        /// Closes the overlay and saves the model with Displayed set to true, so
        /// AutoNewFunctionGuide returns early on the next start.
        /// </summary>
        private void SaveNewFunctionSetting()
        {
            NewFunctionGrid.Visibility = Visibility.Collapsed;
            MainGrid.Visibility = Visibility.Visible;
            if (_newFunctionModel != null)
            {
                _newFunctionModel.Displayed = true;
                // The final false argument is passed to FileIO.Write2File as is.
                FileIO.Write2File(DanmuConfig.NEW_FUNCTION_PATH, SerializeJson<GuideModel>.ConvertJson(_newFunctionModel), false);
            }

            //如果用户设置了自动连接，则默认连接弹幕服务器
            if (settings.roomSetting.ConnectAuto)
            {
                // With auto-connect on, closing this guide starts the connection to the danmu
                // server.
                Connect();
            }
        }

        private void RefreshNewFunctionContents(int index)
        {
            // The overlay replaces the main grid. Buttons, image and text are updated in that
            // order, so if the text step throws, the image and buttons still show the new page.
            NewFunctionGrid.Visibility = Visibility.Visible;
            MainGrid.Visibility = Visibility.Collapsed;

            // Next is shown until index reaches totalNew, then Complete takes its place.
            NewNextButton.Visibility = (index < totalNew) ? Visibility.Visible : Visibility.Collapsed;
            NewCompleteButton.Visibility = (index < totalNew) ? Visibility.Collapsed : Visibility.Visible;

            // The image is a relative resource chosen by page number, for example page 2 loads
            // Images/NewFunction/new2.jpg.
            NewImage.Source = new BitmapImage(new Uri(string.Format("Images/NewFunction/new{0}.jpg", index), UriKind.Relative));

            try
            {
                List<TextModel> textList = GetNewContents(index);

                // TextBlocks are filled by position from the page's list. Any TextBlock beyond the
                // list is cleared so text from the previous page does not stay.
                for (int i = 0; i < NewContentGrid.Children.Count; i++)
                {
                    // Every child of NewContentGrid must be a TextBlock. Any other child gives
                    // null, and the exception that follows is swallowed below.
                    TextBlock textBlock = NewContentGrid.Children[i] as TextBlock;
                    if (i < textList.Count)
                    {
                        textBlock.Text = textList[i].Text;
                        textBlock.Margin = new Thickness(textList[i].MarginLeft, textList[i].MarginTop, 0, 0);
                    }
                    else
                    {
                        textBlock.Text = "";
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Page 1 uses model entries 0 to 3 and page 2 uses 4 to 7, each placed at a fixed left and
        /// top margin. Any other index returns an empty list, which clears all the text.
        /// </summary>
        private List<TextModel> GetNewContents(int index)
        {
            List<TextModel> textList = new List<TextModel>();
            switch (index)
            {
                case 1:
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[0].Content, MarginLeft = 597, MarginTop = 101 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[1].Content, MarginLeft = 430, MarginTop = 136 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[2].Content, MarginLeft = 411, MarginTop = 235 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[3].Content, MarginLeft = 55, MarginTop = 55 });
                    break;
                case 2:
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[4].Content, MarginLeft = 38, MarginTop = 336 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[5].Content, MarginLeft = 191, MarginTop = 175 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[6].Content, MarginLeft = 360, MarginTop = 30 });
                    textList.Add(new TextModel() { Text = _newFunctionModel.List[7].Content, MarginLeft = 480, MarginTop = 102 });
                    break;
            }
            return textList;
        }

        #endregion

        #region 新手引导

        /// <summary>
        /// 手动触发新手引导
        /// </summary>
        private void ManualNewbieGuide()
        {
            // Only resets visibility. The model is then fetched again from the guide query URL for
            // this client's guid.
            InitGuideModel();
            _guideModel = AppBLL.GetGuideModel(DanmuConfig.GUIDE_QUERY_URL, _check.getGuid());
            // When the fetch returns null, the guide does not open and the main grid stays
            // visible.
            if (_guideModel == null)
            {
                return;
            }
            // isAutoGuide is not set here, so finishing a guide opened by hand does not on its own
            // trigger the auto-connect in SaveGuideSetting.
            guideIndex = 1;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// 判断是否自动弹出新手引导
        /// </summary>
        private void AutoNewbieGuide()
        {
            // Unlike the manual path, this uses the _guideModel already held and does not fetch
            // it.
            InitGuideModel();
            if (_guideModel == null || _guideModel.Displayed)
            {
                return;
            }
            // Marks the guide as opened at startup, so SaveGuideSetting may auto-connect when it
            // closes.
            isAutoGuide = true;
            guideIndex = 1;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// Despite its name, this only hides the guide grid and shows the main grid. It does not
        /// load or change _guideModel.
        /// </summary>
        private void InitGuideModel()
        {
            GuideGrid.Visibility = Visibility.Collapsed;
            MainGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 下一项内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Page 10 is the last. The Next button is hidden there, and that is what keeps the
            // index within the 1 to 10 handled by GetContents.
            guideIndex += 1;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// 跳过
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            // Skip jumps straight to the last page, page 10, which shows the Complete button, so
            // the guide still ends through CompleteButton_Click.
            guideIndex = 10;
            RefreshContents(guideIndex);
        }

        /// <summary>
        /// 完成新手引导
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the page view for the completion panel. The guide is saved only when
            // KnowButton is clicked afterwards.
            PlayTimesTextBlock.Text = _guideModel.PlayTimes.ToString();
            ShowGrid.Visibility = Visibility.Collapsed;
            CompleteGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 我知道了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KnowButton_Click(object sender, RoutedEventArgs e)
        {
            SaveGuideSetting();
        }

        /// <summary>
        /// Marks both the newbie guide and the new-function guide as shown and saves each one, so
        /// the new-function pages do not follow on a later start.
        /// </summary>
        private void SaveGuideSetting()
        {
            GuideGrid.Visibility = Visibility.Collapsed;
            MainGrid.Visibility = Visibility.Visible;
            if (_guideModel != null)
            {
                _guideModel.Displayed = true;
                FileIO.Write2File(DanmuConfig.GUIDE_PATH, SerializeJson<GuideModel>.ConvertJson(_guideModel), false);
            }
            if (_newFunctionModel != null)
            {
                _newFunctionModel.Displayed = true;
                FileIO.Write2File(DanmuConfig.NEW_FUNCTION_PATH, SerializeJson<GuideModel>.ConvertJson(_newFunctionModel), false);
            }

            //如果用户设置了自动连接，则默认连接弹幕服务器
            if (settings.roomSetting.ConnectAuto && isAutoGuide)
            {
                Connect();
            }
        }

        private void RefreshContents(int index)
        {
            // Every page resets the completion panel as well, so after Complete the panel is shown
            // only until the page is redrawn.
            GuideGrid.Visibility = Visibility.Visible;
            MainGrid.Visibility = Visibility.Collapsed;

            ShowGrid.Visibility = Visibility.Visible;
            CompleteGrid.Visibility = Visibility.Collapsed;

            // Pages 1 to 9 show Next and Skip. Page 10 shows only Complete.
            NextButton.Visibility = (index < 10) ? Visibility.Visible : Visibility.Collapsed;
            SkipButton.Visibility = (index < 10) ? Visibility.Visible : Visibility.Collapsed;
            CompleteButton.Visibility = (index < 10) ? Visibility.Collapsed : Visibility.Visible;

            // Picks the image by page number, for example page 3 loads Images/Guide/guide3.jpg.
            GuideImage.Source = new BitmapImage(new Uri(string.Format("Images/Guide/guide{0}.jpg", index), UriKind.Relative));

            try
            {
                List<TextModel> textList = GetContents(index);

                // Page 2 gives two entries, so the first two TextBlocks go to (27,197) and
                // (526,173) and all the others are cleared.
                for (int i = 0; i < ContentGrid.Children.Count; i++)
                {
                    TextBlock textBlock = ContentGrid.Children[i] as TextBlock;
                    if (i < textList.Count)
                    {
                        textBlock.Text = textList[i].Text;
                        textBlock.Margin = new Thickness(textList[i].MarginLeft, textList[i].MarginTop, 0, 0);
                    }
                    else
                    {
                        textBlock.Text = "";
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Pages 1 to 10 use model entries 0 to 31 in order, two to four per page, each at a fixed
        /// position on that page's image. Any other index returns an empty list.
        /// </summary>
        private List<TextModel> GetContents(int index)
        {
            List<TextModel> textList = new List<TextModel>();
            switch (index)
            {
                case 1:
                    textList.Add(new TextModel() { Text = _guideModel.List[0].Content, MarginLeft = 220, MarginTop = 220 });
                    textList.Add(new TextModel() { Text = _guideModel.List[1].Content, MarginLeft = 382, MarginTop = 91 });
                    textList.Add(new TextModel() { Text = _guideModel.List[2].Content, MarginLeft = 510, MarginTop = 220 });
                    textList.Add(new TextModel() { Text = _guideModel.List[3].Content, MarginLeft = 668, MarginTop = 444 });
                    break;
                case 2:
                    textList.Add(new TextModel() { Text = _guideModel.List[4].Content, MarginLeft = 27, MarginTop = 197 });
                    textList.Add(new TextModel() { Text = _guideModel.List[5].Content, MarginLeft = 526, MarginTop = 173 });
                    break;
                case 3:
                    textList.Add(new TextModel() { Text = _guideModel.List[6].Content, MarginLeft = 597, MarginTop = 101 });
                    textList.Add(new TextModel() { Text = _guideModel.List[7].Content, MarginLeft = 430, MarginTop = 136 });
                    textList.Add(new TextModel() { Text = _guideModel.List[8].Content, MarginLeft = 411, MarginTop = 235 });
                    textList.Add(new TextModel() { Text = _guideModel.List[9].Content, MarginLeft = 55, MarginTop = 55 });
                    break;
                case 4:
                    textList.Add(new TextModel() { Text = _guideModel.List[10].Content, MarginLeft = 359, MarginTop = 212 });
                    textList.Add(new TextModel() { Text = _guideModel.List[11].Content, MarginLeft = 568, MarginTop = 168 });
                    textList.Add(new TextModel() { Text = _guideModel.List[12].Content, MarginLeft = 686, MarginTop = 247 });
                    break;
                case 5:
                    textList.Add(new TextModel() { Text = _guideModel.List[13].Content, MarginLeft = 30, MarginTop = 102 });
                    textList.Add(new TextModel() { Text = _guideModel.List[14].Content, MarginLeft = 213, MarginTop = 277 });
                    textList.Add(new TextModel() { Text = _guideModel.List[15].Content, MarginLeft = 523, MarginTop = 288 });
                    break;
                case 6:
                    textList.Add(new TextModel() { Text = _guideModel.List[16].Content, MarginLeft = 41, MarginTop = 304 });
                    textList.Add(new TextModel() { Text = _guideModel.List[17].Content, MarginLeft = 495, MarginTop = 278 });
                    break;
                case 7:
                    textList.Add(new TextModel() { Text = _guideModel.List[18].Content, MarginLeft = 41, MarginTop = 355 });
                    textList.Add(new TextModel() { Text = _guideModel.List[19].Content, MarginLeft = 107, MarginTop = 54 });
                    textList.Add(new TextModel() { Text = _guideModel.List[20].Content, MarginLeft = 292, MarginTop = 297 });
                    textList.Add(new TextModel() { Text = _guideModel.List[21].Content, MarginLeft = 502, MarginTop = 54 });
                    break;
                case 8:
                    textList.Add(new TextModel() { Text = _guideModel.List[22].Content, MarginLeft = 32, MarginTop = 253 });
                    textList.Add(new TextModel() { Text = _guideModel.List[23].Content, MarginLeft = 354, MarginTop = 202 });
                    textList.Add(new TextModel() { Text = _guideModel.List[24].Content, MarginLeft = 563, MarginTop = 374 });
                    textList.Add(new TextModel() { Text = _guideModel.List[25].Content, MarginLeft = 398, MarginTop = 102 });
                    break;
                case 9:
                    textList.Add(new TextModel() { Text = _guideModel.List[26].Content, MarginLeft = 38, MarginTop = 336 });
                    textList.Add(new TextModel() { Text = _guideModel.List[27].Content, MarginLeft = 191, MarginTop = 175 });
                    textList.Add(new TextModel() { Text = _guideModel.List[28].Content, MarginLeft = 360, MarginTop = 30 });
                    textList.Add(new TextModel() { Text = _guideModel.List[29].Content, MarginLeft = 480, MarginTop = 102 });
                    break;
                case 10:
                    textList.Add(new TextModel() { Text = _guideModel.List[30].Content, MarginLeft = 617, MarginTop = 18 });
                    textList.Add(new TextModel() { Text = _guideModel.List[31].Content, MarginLeft = 777, MarginTop = 131 });
                    break;
            }
            return textList;
        }

        #endregion

        #region 切换标签内容改变

        /// <summary>
        /// 切换标签内容改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTitleTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // _lastSelectedIndex is set in PreviewMouseDown before the click changes the
            // selection. That is how this handler knows which tab to switch back to the unselected
            // icon.
            int index = MainTitleTabControl.SelectedIndex;
            // Returns early when nothing is selected (index -1) or the same tab was clicked again.
            if (0 > index || _lastSelectedIndex == index)
            {
                return;
            }
            TabItem tabItem = MainTitleTabControl.SelectedItem as TabItem;
            if (tabItem.Header == null)
            {
                return;
            }
            (tabItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabSelectedIcon(tabItem.Header.ToString()), UriKind.Absolute));

            // With no earlier selection there is no old tab to restore, so only the new tab's icon
            // changes.
            if (0 > _lastSelectedIndex)
            {
                return;
            }
            TabItem lastItem = MainTitleTabControl.Items.GetItemAt(_lastSelectedIndex) as TabItem;
            if (lastItem.Header == null)
            {
                return;
            }
            (lastItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabUnselectedIcon(lastItem.Header.ToString()), UriKind.Absolute));
        }

        /// <summary>
        /// 鼠标点击tab标签时进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTitleTabControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs before the TabControl handles the click, so it still holds the index of the tab
            // that was selected before.
            _lastSelectedIndex = MainTitleTabControl.SelectedIndex;
        }

        /// <summary>
        /// 鼠标移动到tabitem上时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTitleTabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shows the selected-style icon while hovering, whether or not the tab is selected.
            if (sender is TabItem)
            {
                TabItem tabItem = sender as TabItem;
                if (tabItem.Header == null)
                {
                    return;
                }
                (tabItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabSelectedIcon(tabItem.Header.ToString()), UriKind.Absolute));
            }
        }

        /// <summary>
        /// 鼠标移出tabitem上时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTitleTabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is TabItem)
            {
                TabItem tabItem = sender as TabItem;
                // A selected tab keeps its selected icon when the mouse leaves. Only unselected
                // tabs switch back.
                if (tabItem.IsSelected)
                {
                    return;
                }
                if (tabItem.Header == null)
                {
                    return;
                }
                (tabItem.Background as ImageBrush).ImageSource = new BitmapImage(new Uri(MainViewBLL.GetMainTabUnselectedIcon(tabItem.Header.ToString()), UriKind.Absolute));
            }
        }

        #endregion

        private void RefreshVersionInfo()
        {
            // The version text is a fixed string literal and does not come from the assembly.
            CheckVersionTextBlock.Text = string.Format("版本号：{0}", "5.5.18");
        }

        private void RefreshRoomInfo()
        {
            // The logo path is chosen by the room's platform id and loaded as a relative resource.
            // This also sets the logo height that the banner height depends on.
            MainPlatformLogoImage.Source = new BitmapImage(new Uri(PlatformBLL.GetLogopathByPlatform(this.room.PlatformId), UriKind.Relative));
            MainRoomNameTextBlock.Text = this.room.RoomName;
        }

        private void InitLevelDict()
        {
            MainViewBLL.InitLevelDict(clientProxy);
        }

        /// <summary>
        /// The pause/resume button starts disabled with its no-click style. The auto-connect
        /// checkbox copies the saved room setting.
        /// </summary>
        private void InitRoomInfo()
        {
            //默认设置暂停
            PauseResumeButton.IsEnabled = false;
            //default pause image
            this.PauseResumeButton.Style = FindResource("RadiusButtonStyle_blue_noclick") as Style;

            ConnectAutoCheckBox.IsChecked = settings.roomSetting.ConnectAuto;
        }

        private void InitAdvBar()
        {
            //1.如果平台LOGO高度小于所需高度29，则正常显示banner；
            //2.如果平台LOGO高度大于等于29，则只显示这部分，未超过29的部分
            MainRoomNoticeScrollViewer.Height = PixelsBLL.ConvertPixelsToDIPixels((103 + 29 - (int)MainPlatformLogoImage.ActualHeight));

            AdvBar advBar = new AdvBar(_roomAdvJson);
            advBar.Margin = new Thickness(-15, 0, 0, 0);
            advBar.textBlock.Padding = new Thickness(8, 0, 0, 0);
            // Closing the banner sets the notice area to a fixed 135 and drops the height that
            // depended on the logo.
            advBar.OnCloseClickEvent += () =>
            {
                MainRoomNoticeScrollViewer.Height = 135;
            };
            MainRoomStackPanel.Children.Add(advBar);
        }

        private void RefreshInitAdvBarHeight(double height)
        {
            //1.如果平台LOGO高度小于所需高度29，则正常显示banner；
            //2.如果平台LOGO高度大于等于29，则只显示这部分，未超过29的部分
            MainRoomNoticeScrollViewer.Height = PixelsBLL.ConvertPixelsToDIPixels((103 + 29 - (int)height));
        }

        private void MainPlatformLogoImage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the notice area height in step whenever the logo's size changes after loading.
            RefreshInitAdvBarHeight(MainPlatformLogoImage.ActualHeight);
        }

        private void InitTycoonModeInfo()
        {
            if (settings == null)
            {
                return;
            }
            // Only the settings object is checked here. The nested tycoon settings are checked
            // inside InitTycoonListInfo.
            InitTycoonListInfo();
        }

        private void InitTycoonListInfo()
        {
            // The tycoon tab goes in at index 1, ahead of the desktop list tabs.
            if(settings == null || settings.tycoonSetting == null || settings.tycoonSetting.tycoonSetting == null)
            {
                return;
            }
            // This is the same tab collection that InitDesktopListInfo fills later.
            ItemCollection tempItems = DeskdalneLorListTab.Items;
            TycoonSettingModel.TycoonSetting model = settings.tycoonSetting.tycoonSetting;
            TabItem item = GetNewTabItem(model.Name, model.Guid, 4);
            tempItems.Insert(1, item);
            // At 10 tabs or more the add-tab item is hidden. Hidden keeps its layout space, while
            // the desktop path below uses Collapsed, which does not.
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
        /// The summary is bound first, then the saved list tabs are added, then the total banner.
        /// </summary>
        private void InitDesktopModeInfo()
        {
            if (settings == null)
            {
                return;
            }
            BindDesktopOverviewInfo();
            InitDesktopListInfo();
            InitAdvBarDesktopTotal();
        }

        private void BindDesktopOverviewInfo()
        {
            // Both calls get the window and the settings and work on the window directly.
            MainViewBLL.InitSummaryList(this, settings);
            MainViewBLL.CountListNumber(this, settings);

            if (_logger != null)
            {
                _logger.LogTableInfo(string.Format("初始化桌面模式列表总览成功"), _typeFullName, MethodBase.GetCurrentMethod().Name);
            }
        }

        private void InitAdvBarDesktopTotal()
        {
            string desktopTotalString = "";
            // The banner text comes from the tycoon proxy's shared banner dictionary, under the
            // desktop-total key.
            if (TycoonProxy.Instance().tycoonBannerData.ContainsKey(TycoonType.Desktop_Total))
            {
                desktopTotalString = TycoonProxy.Instance().tycoonBannerData[TycoonType.Desktop_Total];
            }

            // A missing key, a null value or an empty string all leave the panel without a banner.
            if (desktopTotalString == null || desktopTotalString == "")
            {
                return;
            }
            AdvBar bar = new AdvBar(desktopTotalString);

            // The bottom margin of -4 differs from the room banner's margins in InitAdvBar.
            bar.Margin = new Thickness(-15, 0, 0, -4);
            bar.textBlock.Padding = new Thickness(8, 0, 0, 0);
            DesktopTotalStackPanel.Children.Add(bar);
        }

        private void InitDesktopListInfo()
        {
            if (settings == null || settings.desktopSetting == null || settings.desktopSetting.desktopListSetting == null)
            {
                return;
            }

            // Needs the desktop settings and their list settings to be non-null. Each saved list
            // becomes one tab, made with the same GetNewTabItem helper as the tycoon tab.
            ItemCollection itemCollection = DeskdalneLorListTab.Items;
            for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                DesktopSettingModel.ItemDesktopListSetting.ShowItem showItem = settings.desktopSetting.desktopListSetting.list[i];
                TabItem item = GetNewTabItem(showItem.Name, showItem.Guid, 1);
                // Inserts from index 2, so the fixed first tab and the tycoon tab stay in front and
                // the saved lists keep their stored order after them.
                itemCollection.Insert(i + 2, item);
            }

            // Same 10-tab limit as in InitTycoonListInfo. Once the limit is reached, the add-tab
            // item is collapsed.
            if (DeskdalneLorListTab.Items.Count >= 10)
            {
                DeskdalneLorListAddTabItem.Visibility = Visibility.Collapsed;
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
        /// Like the desktop mode, the overview is bound before the OBS list tabs are built.
        /// </summary>
        private void InitOBSModeInfo()
        {
            if (settings == null)
            {
                return;
            }
            BindOBSOverviewInfo();
            InitOBSListInfo();
        }

        private void BindOBSOverviewInfo()
        {
            // The two summary calls are passed to WindowExtention.Refresh as one delegate, and
            // both work on this window.
            WindowExtention.Refresh(this, () =>
            {
                MainViewBLL.InitOBSSummaryList(this, settings);
                MainViewBLL.OBSCountListNumber(this, settings);
            });
            // The success message is logged only when a logger exists. The log call gets the type
            // name and the name of the method that made it.
            if (_logger != null)
            {
                _logger.LogTableInfo(string.Format("初始化OBS模式列表总览成功"), _typeFullName, MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
