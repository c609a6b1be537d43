/*
 * Binds the sign-in settings to the window and builds the template market inside MainWindow.
 * InitSignIn passes the shared settings object through a long series of MainViewBLL bindings, then
 * BindSignInPackage picks the login-tip, empty-package or package panels. For the market,
 * LoadMarketAsync runs LoadedMarket on a worker task, which queues onto the dispatcher the work
 * that clears the tabs, builds one TabItem per master navigation and fills the sub-navigation
 * buttons of the first master. Template lists arrive through MarketProxy callbacks and become
 * MarketBlock controls in the selected tab. Three dictionaries hold state between calls:
 * _masterNavsMapping (title to tab), _subNavSelecedMapping (sub-nav id to selected flag) and
 * _templateControlMapping (template id to block).
 */
using Calabash.Tools;
using DanmuPro.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DanmuPro.Excep;
using DanmuPro.Market;
using DanmuPro.UserControls;
using DanmuPro.ViewBLL;
using System.Windows.Media;
using System.Windows.Threading;
using DanmuPro.Handler;
using Calabash.Widget;
using System.Net.Sockets;
using System.Windows.Media.Imaging;
using System.Security.Cryptography;
using System.Windows.Controls.Primitives;
using Calabash.Dialog;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 签到相关的方法列表 ============================================

        /// <summary>
        /// 初始化签到
        /// </summary>
        private void InitSignIn()
        {
            // Each call below receives the window and the same settings object. The cutoff-time
            // TextBox handler is subscribed only after BindSignInCutoffTime has already run.
            MainViewBLL.CanSignInAddDisplay(this, this.settings, _support);
            MainViewBLL.InitSignInGiftUnit(this);
            MainViewBLL.InitSignInGiftConfig(this.settings);
            MainViewBLL.BindSignInAudienceNum(this, this.settings);
            MainViewBLL.BindSignInBaseIntegral(this, this.settings);
            MainViewBLL.BindSignInCutoffTime(this, this.settings);
            MainViewBLL.BindSignInDanmuIntegral(this, this.settings);
            MainViewBLL.BindSignInDanmuIntegralFlag(this, this.settings);
            MainViewBLL.BindSignInDanmuNum(this, this.settings);
            MainViewBLL.BindSignInExtraIntegral(this, this.settings);
            MainViewBLL.BindSignInExtraIntegralFlag(this, this.settings);
            MainViewBLL.BindSignInFlag(this, this.settings);
            MainViewBLL.BindSignInFreeGiftIntegral(this, this.settings);
            MainViewBLL.BindSignInFreeGiftIntegralFlag(this, this.settings);
            MainViewBLL.BindSignInFreeGiftNum(this, this.settings);
            MainViewBLL.BindSignInKeyWords(this, this.settings);
            MainViewBLL.BindSignInMaxDanmuIntegral(this, this.settings);
            MainViewBLL.BindSignInMaxFreeGiftIntegral(this, this.settings);
            MainViewBLL.BindSignInMaxPayGiftIntegral(this, this.settings);
            MainViewBLL.BindSignInPayGiftIntegral(this, this.settings);
            MainViewBLL.BindSignInPayGiftNum(this, this.settings);
            MainViewBLL.BindSignInQueryAdress(this, this.settings);
            MainViewBLL.BindSignInSyncTime(this, this.settings);
            MainViewBLL.BindSignInWantonlyFlag(this, this.settings);
            MainViewBLL.BindSignPayGiftIntegralFlag(this, this.settings);
            MainViewBLL.BindSignInQueryFlag(this, this.settings);
            MainViewBLL.BindSignInQueryDanmu(this, this.settings);
            MainViewBLL.BindSignInQueryInterval(this, this.settings);
            SignInCutoffTimeTextBox.OnTextChanged += SignInCutoffTimeTextBox_OnTextChanged;

            // Ten continuous-sign-in bonus rows. Each row pairs a days TextBox with an integral
            // TextBox, and every pair is bound against the same settings object.
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxOne, SignInBonusIntegralTextBoxOne, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxTwo, SignInBonusIntegralTextBoxTwo, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxThree, SignInBonusIntegralTextBoxThree, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxFour, SignInBonusIntegralTextBoxFour, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxFive, SignInBonusIntegralTextBoxFive, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxSix, SignInBonusIntegralTextBoxSix, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxSeven, SignInBonusIntegralTextBoxSeven, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxEight, SignInBonusIntegralTextBoxEight, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxNine, SignInBonusIntegralTextBoxNine, this.settings);
            MainViewBLL.BindSignInContinueBonus(SignInBonusDaysTextBoxTen, SignInBonusIntegralTextBoxTen, this.settings);

            MainViewBLL.BindSignInContinueBonusFlag(this, this.settings);

            // The score is initialised after every setting binding above has run, and the package
            // panels are chosen last.
            MainViewBLL.InitSignInScore(this, this.settings);

            BindSignInPackage();
        }

        /// <summary>
        /// 绑定签到相关的套餐
        /// </summary>
        private void BindSignInPackage()
        {
            // When logged in with no cached package, UpdateVipInfo is called. When a package is
            // cached, the sign-in panels are updated directly. KeepUserAlive runs in both
            // logged-in cases.
            if (LoginProxy.IsLogin)
            {
                if (this.CurrentPackage == null)
                {
                    UpdateVipInfo();
                }
                else
                {
                    UpdateSignInVipInfo();
                }
                KeepUserAlive();
            }
            else
            {
                // Not logged in: the tip panel replaces the auto-backup main panel, and no package
                // or backup state is touched.
                this.Refresh(() =>
                {
                    AutoBackupSignInTipPanel.Visibility = Visibility.Visible;
                    AutoBackupSignInMainPanel.Visibility = Visibility.Collapsed;
                });
            }
        }

        /// <summary>
        /// 更新VIP状态为签到相关
        /// </summary>
        private void UpdateSignInVipInfo()
        {
            //取消登录提示面板
            this.Refresh(() =>
            {
                // The main panel is shown whether or not a package exists; only the inner panels
                // depend on CurrentPackage.
                AutoBackupSignInTipPanel.Visibility = Visibility.Collapsed;
                AutoBackupSignInMainPanel.Visibility = Visibility.Visible;
            });
            //更新套餐状态
            if (this.CurrentPackage == null)
            {
                // With no package, only the empty-package panel stays visible, and auto backup is
                // neither bound nor started.
                this.Refresh(() =>
                {
                    SignInPackageTypePanel.Visibility = Visibility.Collapsed;
                    SignInBackupSettingsPanel.Visibility = Visibility.Collapsed;
                    SignInRecoverBackupPanel.Visibility = Visibility.Collapsed;
                    SignInPackageEmptyPanel.Visibility = Visibility.Visible;
                });
            }
            else
            {
                this.Refresh(() =>
                {
                    SignInPackageTypePanel.Visibility = Visibility.Visible;
                    SignInBackupSettingsPanel.Visibility = Visibility.Visible;
                    SignInRecoverBackupPanel.Visibility = Visibility.Visible;
                    SignInPackageEmptyPanel.Visibility = Visibility.Collapsed;
                    // PackageType 2 shows 高级版; any other value, for example 1 or 0, shows 基础版. The
                    // expiry uses a 24-hour clock, so 3 pm shows as 15:00:00.
                    SignInPackageTypeTextBlock.Text = this.CurrentPackage.PackageType == 2 ? "高级版" : "基础版";
                    SignInPackageExpireTextBlock.Text = this.CurrentPackage.ExpiredDate.ToString("yyyy年MM月dd日 HH:mm:ss");
                    // Auto backup is bound before it is started, and the backup record list is
                    // refreshed after both, all inside the same Refresh action.
                    MainViewBLL.BindAutoBackupSignIn(this, this.settings);
                    MainViewBLL.StartAutoBackupSignIn(this, this.settings);

                    RefreshSignInBackupRecord();
                });
            }
                

        }


        #endregion

        #region 市场操作 =======================================================

        /// <summary>
        /// 创建模板市场
        /// </summary>
        private void LoadMarketAsync()
        {
            // StartNew runs LoadedMarket on a thread-pool thread. The returned Task is not kept,
            // so this method returns before the market is built.
            new System.Threading.Tasks.TaskFactory().StartNew(() =>
            {
                LoadedMarket();
            });
        }

        /// <summary>
        /// 加载市场模板
        /// </summary>
        private void LoadedMarket()
        {
            //断言
            if (this.MarketProxy == null)
            {
                // The check runs on the calling thread before any UI work is queued, so a null
                // proxy stops the load with nothing cleared.
                throw new MarketException("市场代理对象为空");
            }
            
            // BeginInvoke queues the three steps onto the UI thread at Normal priority, because
            // they create and modify controls. The order matters. Clearing removes the old tabs.
            // LoadMasterNavigation creates the tabs and the _masterNavsMapping entries.
            // LoadSubNavigation then looks up its panel in that mapping.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
            {
                CleanMarketDisplayPanel();
                LoadMasterNavigation();
                LoadSubNavigation();
            });
        }

        /// <summary>
        /// 清理市场的原有展示面板
        /// </summary>
        private void CleanMarketDisplayPanel()
        {
            // Only the tabs are removed. _masterNavsMapping keeps its entries, which
            // LoadMasterNavigation overwrites for titles it sees again. TogglePanel(true) is the
            // counterpart of the TogglePanel(false) call made when a template is opened.
            this.MainTabControl.Items.Clear();
            this.TogglePanel(true);
            if (_logger != null)
            {
                _logger.LogMarketInfo("市场主面板清理完成", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 加载一级导航
        /// </summary>
        private void LoadMasterNavigation()
        {
            // A null list ends the load with no tabs, and null entries are skipped. Each tab
            // starts with an empty sub-navigation panel; its buttons are filled later, by
            // LoadSubNavigation or when the tab is selected.
            var tempStatus = MarketProxy.GetMasterNavigations();
            if (tempStatus == null)
            {
                return;
            }
            foreach (var templateMaster in tempStatus)
            {
                if (templateMaster == null)
                {
                    continue;
                }
                //创建新元素控件
                TabItem masterNavTabItem = CreateNewTabItemByTitle(templateMaster);
                //添加元素
                MainTabControl.Items.Add(masterNavTabItem);
                //缓存TabItem
                ResetMasterNavigationCache(templateMaster, masterNavTabItem);
            }
            if (_logger != null)
            {
                _logger.LogMarketInfo("一级导航栏加载完成", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 重置缓存中一级导航的关联TabItem
        /// </summary>
        /// <param name="mn"></param>
        /// <param name="masterNavTabItem"></param>
        private void ResetMasterNavigationCache(NavigationTitle mn, TabItem masterNavTabItem)
        {
            // Works as an upsert. Reloading the market replaces the tab stored for an existing
            // title, so later lookups reach the newly created TabItem rather than the cleared one.
            if (_masterNavsMapping.ContainsKey(mn))
            {
                _masterNavsMapping[mn] = masterNavTabItem;
            }
            else
            {
                _masterNavsMapping.Add(mn, masterNavTabItem);
            }
        }

        /// <summary>
        /// 创建一个选项卡，用来放置二级导航
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private TabItem CreateNewTabItemByTitle(NavigationTitle title)
        {
            // The tab's Tag holds the navigation id, which RefreshMarketByMasterNavTab and
            // RefreshTemplateList later parse back to an int.
            TabItem masterNavTabItem = NewTabItem(title);
            masterNavTabItem.Content = CreatePanelForSubNavAndTempList();
            if (_logger != null) {
                _logger.LogMarketInfo(string.Format("一级导航{0}已完成创建", title.name), this._typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return masterNavTabItem;
        }

        /// <summary>
        /// 创建一个选项面板，用来放置二级导航和模板列表
        /// </summary>
        /// <returns></returns>
        private static StackPanel CreatePanelForSubNavAndTempList()
        {
            // The layout is fixed by index. Children[0] is the sub-navigation WrapPanel.
            // Children[1] is a ScrollViewer whose content StackPanel holds the template WrapPanel
            // at Children[0]. GetSubNavigationParentPanel, RefreshMarketByMasterNavTab,
            // SelectedFirstSubNavigation and RefreshTempateList reach these panels through those
            // indexes and as-casts, so reordering or retyping the children breaks them all.
            StackPanel sp = new StackPanel();
            WrapPanel subNavPanel = new WrapPanel() { VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(5, 10, 0, 0) };
            sp.Children.Add(subNavPanel);

            // The template area has a fixed 725 by 224 size, so a long template list scrolls
            // inside it instead of growing the tab.
            ScrollViewer sv = new ScrollViewer() { Width = 725, Height = 224, Margin = new Thickness(0, 10, 0, 0) };
            StackPanel tempSp = new StackPanel() { Margin = new Thickness(0, 0, 0, 10) };
            WrapPanel tempPanel = new WrapPanel() { Margin = new Thickness(5 , 0, 0, 0)};
            tempSp.Children.Add(tempPanel);
            sv.Content = tempSp;
            sp.Children.Add(sv);

            return sp;
        }

        /// <summary>
        /// 创建一个TabItem
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private TabItem NewTabItem(NavigationTitle title)
        {
            // FindResource throws if the listTabItemStyle_Tab key cannot be resolved, so that
            // style must exist in the window's resources. Each header gets a fixed 80 by 30 area.
            return new TabItem()
            {
                Tag = title.id,
                Header = title.name,
                BorderBrush = null,
                BorderThickness = new Thickness(0),
                Background = null,
                IsHitTestVisible = true,
                Style = FindResource("listTabItemStyle_Tab") as System.Windows.Style,
                Foreground = new SolidColorBrush(Colors.Black),
                FontSize = 12,
                FontWeight = FontWeights.Normal,
                Padding = new Thickness(0),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Width = 80,
                Height = 30,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left,
                Cursor = System.Windows.Input.Cursors.Hand
            };
                
                
        }

        /// <summary>
        /// 加载二字导航
        /// </summary>
        private void LoadSubNavigation()
        {
            //获取到已经被显示的一级导航的TID
            NavigationTitle selectedNav = MarketProxy.GetFirstMasterNavigation();
            // No first master navigation means nothing is loaded and nothing is logged.
            if (selectedNav == null)
            {
                return;
            }

            //加载二级导航
            WrapPanel subNavPanel = GetSubNavigationParentPanel(selectedNav);
            // A panel that already has buttons was filled before, so returning here avoids adding
            // the same sub-navigation buttons twice.
            if (subNavPanel.Children.Count != 0) {
                return;
            }
            // The sub-navigations are fetched by the master's id and added into that master's own
            // panel.
            var subNavigations = MarketProxy.GetSubNavigations(selectedNav.id);
            LoadSubNavigation(subNavPanel, subNavigations);

            if (_logger != null)
            {
                _logger.LogMarketInfo("默认二级导航栏加载完成", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 加载二级导航
        /// </summary>
        /// <param name="parentPanel">父容器</param>
        private void LoadSubNavigation(WrapPanel parentPanel, IList<NavigationTitle> navigations)
        {
            //加载二级导航栏
            if (navigations == null)
            {
                return;
            }
            // A null list adds nothing, and null entries are skipped. When parentPanel is null no
            // button is created, but the per-item log is still written.
            foreach (NavigationTitle sn in navigations)
            {
                if (sn == null)
                {
                    continue;
                }
                if (parentPanel != null)
                {
                    Button subNavButton = CreateNewSubNavigationButtonByTitle(sn);
                    // The lambda captures subNavButton and forwards it to SubNavButton_Selected
                    // with null event args, the same path SelectedFirstSubNavigation uses to
                    // simulate a click.
                    subNavButton.Click += new RoutedEventHandler((sender, e) => { SubNavButton_Selected(subNavButton, null); });
                    parentPanel.Children.Add(subNavButton);
                }

                if (_logger != null) {
                    _logger.LogMarketInfo(string.Format("二级导航{0}已加载完成", sn.name), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// This overload only logs the id and name of each template from GetFirstTemplateInfos; it
        /// creates no controls.
        /// </summary>
        private void LoadTemplateList()
        {
            var tempStatus = MarketProxy.GetFirstTemplateInfos();
            foreach(TemplateInfo ti in tempStatus) {
                if (_logger != null) {
                    _logger.LogMarketInfo(string.Format("请求到模板[{0}|{1}]", ti.id, ti.name), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// 加载模板列表
        /// </summary>
        /// <param name="masterId">一级导航ID</param>
        /// <param name="subId">二级导航ID</param>
        private void LoadTemplateList(int masterId, int subId)
        {
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("即将加载[{0}|{1}]下的模板列表", masterId, subId), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Only subId goes to the request; masterId appears only in the log above. The callback
            // is the (object, IList<TemplateInfo>) overload below.
            MarketProxy.RequestTemplateInfosAsync(subId, LoadTemplateList);
        }

        private void LoadTemplateList(object sender, IList<TemplateInfo> tinfos)
        {
            // A null result leaves both the current list and the loading tip as they were.
            if (tinfos == null)
            {
                return;
            }
            // The list is rendered first, and only then is the loading tip hidden.
            this.Refresh(() =>
            {
                RefreshTempateList(tinfos);
                RefreshMarketLoadingTipPanelStatus(false);
            });
        }

        /// <summary>
        /// 更新当前显示的TabItem中的模板列表
        /// </summary>
        /// <param name="list"></param>
        private void RefreshTempateList(IList<TemplateInfo> list)
        {
            if (list == null)
            {
                return;
            }
            //刷新展示
            int selectedIndex = this.MainTabControl.SelectedIndex;
            // The list goes into whichever tab is selected when this runs, not necessarily the tab
            // whose sub-navigation requested it.
            var firstTab = this.MainTabControl.Items[selectedIndex] as TabItem;
            var firstSp = firstTab.Content as StackPanel;
            // The index chain follows the layout built in CreatePanelForSubNavAndTempList: content
            // StackPanel, Children[1] ScrollViewer, content StackPanel, Children[0] WrapPanel.
            var tempScrollViewer = firstSp.Children[1] as ScrollViewer;
            var secondSp = tempScrollViewer.Content as StackPanel;
            var firstWrapPanel = secondSp.Children[0] as WrapPanel;
            RefreshTempateList(list, firstWrapPanel);
        }

        /// <summary>
        /// 刷新模板列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="wrapPanel"></param>
        private void RefreshTempateList(IList<TemplateInfo> list, WrapPanel wrapPanel)
        {
            // Clearing first means every call replaces the whole list rather than appending to it.
            wrapPanel.Children.Clear();
            
            for (int i = 0; i < list.Count; i++)
            {
                TemplateInfo tinfo = list[i];

                if (tinfo == null)
                {
                    continue;
                }

                // The bottom margin is 0 when i + 4 >= Count, otherwise 10. For example, with
                // Count = 10, indexes 6 to 9 get 0 and indexes 0 to 5 get 10. TemplateSelected is
                // handed in as the block's selection callback.
                MarketBlock marketBlock = new MarketBlock(TemplateSelected)
                {
                    Margin = new Thickness(0, 0, 10, i + 4 >= list.Count ? 0 : 10),
                    Tag = tinfo.id,
                    Cursor = System.Windows.Input.Cursors.Arrow
                };
                // The Uri constructor with UriKind.Absolute throws UriFormatException for a
                // relative or malformed thum_url.
                marketBlock.TemplateThumImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tinfo.thum_url, UriKind.Absolute));
                marketBlock.TemplateNameTextBlock.Text = tinfo.name;

                //管理标签
                foreach (var labelStr in tinfo.labels.Split(new char[] { ',', '，' }))
                {
                    // Labels are split on both the ASCII comma and the full-width comma. For
                    // example, "a,b，c" gives three bordered labels. Split keeps empty pieces, so
                    // "a,,b" adds an empty label between a and b.
                    TextBlock textblockLabel = new TextBlock
                    {
                        TextWrapping = TextWrapping.Wrap,
                        Foreground = new SolidColorBrush(System.Windows.Media.Colors.White),
                        Text = labelStr,
                        FontSize = 12,
                        FontWeight = FontWeights.Normal,
                        Margin = new Thickness(5, 0, 5, 0),
                        VerticalAlignment = System.Windows.VerticalAlignment.Center,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    };
                    Border borderLabel = new Border
                    {
                        BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                        BorderThickness = new Thickness(1),
                        Margin = new Thickness(0, 0, 5, 0),
                        Child = textblockLabel
                    };
                    marketBlock.LabelPanel.Children.Add(borderLabel);
                }

                //管理标记
                marketBlock.HotFlag.Visibility = tinfo.hot ? Visibility.Visible : Visibility.Collapsed;
                // Each of hot and isnew controls its own flag independently. Collapsed also
                // removes the flag's layout space.
                marketBlock.NewFlag.Visibility = tinfo.isnew ? Visibility.Visible : Visibility.Collapsed;

                //绑定事件
                marketBlock.OnTemplateSelectedToDownload += (sender, mid) =>
                {
                    if (_logger != null)
                    {
                        _logger.LogMarketInfo(string.Format("即将下载模板 [{0}].", mid), this._typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                    // The download is requested by the id the block raises.
                    // TemplateDownloadCompleted receives the result.
                    MarketProxy.DownloadTemplateAsync(mid, TemplateDownloadCompleted);
                };

                //需判断本地是否已存在的模板进行状态初始
                RefreshTemplateDownloadBarStatus(marketBlock, tinfo.id);

                //添加控件
                wrapPanel.Children.Add(marketBlock);
                //缓存
                CacheTemplateControlMapping(tinfo, marketBlock);
            }
        }

        /// <summary>
        /// 判断是否已下载该模板
        /// </summary>
        /// <param name="mid"></param>
        /// <returns></returns>
        private bool TemplateDownloaded(string mid)
        {
            // Returns true only when the local cache has an entry for mid with a non-empty path
            // and the permission rules below allow the logged-in user. A missing cache, a missing
            // entry or an empty path each give false before the permissions are read.
            if (MarketProxy.LocalTemplate.Templates == null)
            {
                return false;
            }
            if (!MarketProxy.LocalTemplate.Templates.ContainsKey(mid))
            {
                if (_logger != null)
                {
                    _logger.LogMarketWarning(string.Format("未找到 [{0}] 模板的本地缓存中", mid), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return false;
            }
            DanmuPro.Market.Cache.LocalTemplate.TemplateInfo localInfo = MarketProxy.LocalTemplate.Templates[mid];
            if (string.IsNullOrEmpty(localInfo.template_info.path))
            {
                if (_logger != null)
                {
                    _logger.LogMarketInfo(string.Format("本地缓存模板 [{0}] 缓存的目录为空，可能是已下载的模板被意外删除了", mid), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return false;
            }

            //权限管理
            var uId = LoginProxy.LoginUserInfo.UserId;
            //1.如果是自己创建的模板，则均可下载
            if (localInfo.permissions.limit.Equals("private") && localInfo.permissions.owner.Equals(uId))
            {
                // A private template passes only when its owner equals the logged-in user's id.
                return true;
            }

            //2.受保护的权限用户可以直接下载模板
            if (localInfo.permissions.limit.Equals("protected") && localInfo.permissions.allows.Contains(uId))
            {
                // A protected template passes only when the user's id is in its allows list.
                return true;
            }

            //3.公共权限有黑名单
            if (localInfo.permissions.limit.Equals("public"))
            {
                // A public template passes unless its blacklist contains the user. A null
                // blacklist blocks no one.
                if (localInfo.permissions.blacklist == null ||
                    (localInfo.permissions.blacklist != null && !localInfo.permissions.blacklist.Contains(uId)))
                {
                    return true;
                }
            }

            // Every other case ends here. For example, a protected template whose allows list
            // lacks the user, a private template owned by someone else, or a limit value other
            // than the three checked.
            return false;
        }

        /// <summary>
        /// 记录模板与控件的对照
        /// </summary>
        /// <param name="info"></param>
        /// <param name="block"></param>
        private void CacheTemplateControlMapping(TemplateInfo info, MarketBlock block)
        {
            // Works as an upsert keyed by template id, so the most recently rendered block for an
            // id is the one RefreshMarketBlockDownloadFlag updates.
            if (_templateControlMapping.ContainsKey(info.id))
            {
                _templateControlMapping[info.id] = block;
            }
            else
            {
                _templateControlMapping.Add(info.id, block);
            }
        }

        #region 管理二级导航的样式 ==================================================

        /// <summary>
        /// 重置二级导航Button样式
        /// </summary>
        /// <param name="wrapPanel"></param>
        /// <param name="button"></param>
        private void ResetSubNavegationSelectedStyle(WrapPanel wrapPanel, Button button)
        {
            // Every child is treated as a Button. Only the one equal to the clicked button gets
            // the selected style, and the loop also writes each button's selected flag into
            // _subNavSelecedMapping, leaving one selected entry per panel.
            foreach (var item in wrapPanel.Children)
            {
                ResetSubNavigationButtonStyle(item as Button, item == button);
            }

            // A null Tag gives id 0. int.Parse throws on a non-numeric Tag, unlike the TryParse
            // used in ResetSubNavigationButtonStyle.
            int tid = button.Tag == null? 0 : int.Parse(button.Tag.ToString()); 
            //刷新模板
            int mid = MarketProxy.GetMasterIdBySubId(tid);
            // The master id is resolved from the sub-navigation id before the template request is
            // made.
            LoadTemplateList(mid, tid);
        }

        /// <summary>
        /// 设置二级导航的样式
        /// </summary>
        /// <param name="button"></param>
        /// <param name="selected"></param>
        private void ResetSubNavigationButtonStyle(Button button, bool selected)
        {
            // Selected buttons get the blue style with white text. Unselected ones get the other
            // style with grey text (ARGB 255, 110, 110, 110).
            button.Style = FindResource(selected ? "RadiusButtonStyle_blue" : "RadiusButtonStyle_nx") as Style;
            button.Foreground = selected ? Brushes.White : new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 110, 110, 110));
            int no = 0;
            // If the Tag does not parse, no stays 0, so all such buttons share the key 0 in the
            // mapping.
            int.TryParse(button.Tag.ToString(), out no);
            // This upsert is what FindSelectedSubNavByMaster reads to find the selected
            // sub-navigation of a master.
            if (_subNavSelecedMapping.ContainsKey(no))
            {
                _subNavSelecedMapping[no] = selected;
            }
            else
            {
                _subNavSelecedMapping.Add(no, selected);
            }
        }

        #endregion

        /// <summary>
        /// 创建新的二级导航Button
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private Button CreateNewSubNavigationButtonByTitle(NavigationTitle title)
        {
            // The Tag holds the sub-navigation id, later parsed back to an int for the template
            // request and the selection mapping.
            Button subNavButton = new Button
            {
                Content = title.name,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 5, 0),
                Tag = title.id,
                Cursor = System.Windows.Input.Cursors.Hand,
                FontSize = 12,
                FontWeight = FontWeights.Normal,
                Width = 60,
                Height = 20
            };
            // A new button starts unselected, and this call also records false for its id in
            // _subNavSelecedMapping.
            ResetSubNavigationButtonStyle(subNavButton, false);
            return subNavButton;
        }

        /// <summary>
        /// 获取二级导航的父容器
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private WrapPanel GetSubNavigationParentPanel(NavigationTitle title)
        {
            // Returns null when the title has no cached tab; otherwise it returns Children[0] of
            // the tab's content StackPanel.
            if (_masterNavsMapping == null || !_masterNavsMapping.ContainsKey(title))
            {
                return null;
            }
            return (_masterNavsMapping[title].Content as StackPanel).Children[0] as WrapPanel;
        }

        /// <summary>
        /// 刷新一级导航选项卡下的二级导航
        /// </summary>
        /// <param name="selectedTabItem"></param>
        private void RefreshMarketByMasterNavTab(TabItem selectedTabItem)
        {
            //获取已发现的子导航
            WrapPanel wp = (selectedTabItem.Content as StackPanel).Children[0] as WrapPanel;
            // Sub-navigation buttons are loaded once per tab. A panel that is already filled is
            // left as it is.
            if (wp.Children.Count != 0)
            {
                return;
            }
            //读取子导航
            IList<NavigationTitle> tempStatus = MarketProxy.GetSubNavigations(int.Parse(selectedTabItem.Tag.ToString()));
            //添加到选项卡
            LoadSubNavigation(wp, tempStatus);
        }

        /// <summary>
        /// 刷新模板列表（从服务器获取）
        /// </summary>
        /// <param name="selectedTabItem"></param>
        private void RefreshTemplateList(TabItem selectedTabItem)
        {
            // A tab without a Tag triggers no template load, and the loading tip shown by
            // RefreshMarketByTabChanged stays visible.
            if (selectedTabItem.Tag == null)
            {
                return;
            }
            int masterId = 0;
            int.TryParse(selectedTabItem.Tag.ToString(), out masterId);
            // A Tag that does not parse leaves masterId at 0, which SelectedFirstSubNavigation
            // then rejects.
            int subId = FindSelectedSubNavByMaster(masterId);
            //如果未找到已选择的子导航，默认选中第一个
            if (subId == 0)
            {
                // No remembered selection (subId 0) means the first sub-navigation button is
                // clicked programmatically instead of loading directly.
                if (_logger != null)
                {
                    _logger.LogMarketWarning("未找到二级导航ID.", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                SelectedFirstSubNavigation(selectedTabItem, masterId);
            }
            else
            {
                LoadTemplateList(masterId, subId);
            }
        }

        /// <summary>
        /// 触发二级导航的点击事件，默认选中第一个
        /// </summary>
        /// <param name="selectedTabItem"></param>
        /// <param name="masterId"></param>
        private void SelectedFirstSubNavigation(TabItem selectedTabItem, int masterId)
        {
            // A masterId of 0 or below, for example from an unparsable Tag, is logged and ignored.
            if (0 >= masterId)
            {
                if (_logger != null)
                {
                    _logger.LogMarketWarning(string.Format("MasterId: {0} 异常", masterId), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return;
            }

            WrapPanel wp = (selectedTabItem.Content as StackPanel).Children[0] as WrapPanel;
            // A tab with no sub-navigation buttons has nothing to select, so no template list is
            // requested.
            if (wp.Children.Count == 0)
            {
                return;
            }
            // The first button is passed to SubNavButton_Selected, the same handler the buttons'
            // Click events call.
            Button b = wp.Children[0] as Button;
            SubNavButton_Selected(b, null);
        }

        /// <summary>
        /// 查找被选中的二级导航
        /// </summary>
        /// <param name="masterId"></param>
        /// <returns></returns>
        private int FindSelectedSubNavByMaster(int masterId)
        {
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("正在查找一级导航[{0}]下是否存在被选中的二级导航。",masterId), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // The sub-navigations are scanned in the order MarketProxy returns them, and the first
            // id marked true in _subNavSelecedMapping wins. A null list or no marked id both
            // return 0.
            var subNav = MarketProxy.GetSubNavigations(masterId);
            if (subNav == null)
            {
                return 0;
            }
            foreach (NavigationTitle tempMaster in subNav)
            {
                if (_subNavSelecedMapping.ContainsKey(tempMaster.id) && _subNavSelecedMapping[tempMaster.id])
                {
                    if (_logger != null)
                    {
                        _logger.LogMarketInfo(string.Format("找到被选中的二级导航: {0}", tempMaster.id), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                    return tempMaster.id;
                }
            }
            if (_logger != null)
            {
                _logger.LogMarketWarning("未找到被选中的二级导航，将默认选中第一个。", _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return 0;
        }

        /// <summary>
        /// 显示指定选项卡的内容 
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void RefreshMarketByTabChanged(int selectedIndex)
        {
            // An index beyond the last tab is ignored.
            if (selectedIndex >= MainTabControl.Items.Count)
            {
                return;
            }
            TabItem selectedTabItem = MainTabControl.Items[selectedIndex] as TabItem;
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("即将下载模板 [{0}|{1}].",selectedTabItem.Header,selectedTabItem.Tag), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            //刷新加载面板显示
            RefreshMarketLoadingTipPanelStatus(true);

            //刷新二级类目
            RefreshMarketByMasterNavTab(selectedTabItem);

            //刷新模板列表
            RefreshTemplateList(selectedTabItem);
        }

        #region 管理市场详情面板模板详情 ================================================

        /// <summary>
        /// 显示模板详情
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="mid"></param>
        private void TemplateSelected(object obj, string mid)
        {
            // Opening a template hides the market list and fills the detail panel. The detail is
            // fetched synchronously from MarketProxy.
            if (_logger != null)
            {
                _logger.LogMarketInfo(string.Format("模板 [{0}] 被点击", mid), this._typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            //隐藏市场列表
            TogglePanel(false);
            //渲染模板详情
            TemplateDetailInfo templateInfo = MarketProxy.GetTemplateDetailInfo(mid);
            // The template id and the detail object are stored on these controls' Tag properties,
            // where other handlers can read them back.
            MarketMaterialInfoStackPanel.Tag = mid;
            PreviewGrid.Tag = templateInfo;
            this.TemplateNameTextBlock.Text = templateInfo.name;
            this.DownloadVolumesTextBlock.Text = string.Format("{0}", templateInfo.dtimes);
            // The size is shown with a KB suffix appended, so a size of 512 displays as 512KB.
            this.TemplateSizeTextBlock.Text = string.Format("{0}KB", templateInfo.size);
            //标签
            RefreshTemplateLabels(templateInfo);
            //下载记录
            RefreshTemplateDownloadHistory(templateInfo);
            //预告片
            RefreshPreviewImage(templateInfo, mid);
            //刷新当前模板的下载状态
            RefreshTemplateButtonStatus(mid);
            //刷新模板的分类展示
            RefreshTeamplateDetailCategoryText(mid);
        }

        /// <summary>
        /// 刷新模板的分类
        /// </summary>
        private void RefreshTeamplateDetailCategoryText(string mid)
        {
            // Without a proxy, the category text keeps whatever it showed before.
            if (MarketProxy == null)
            {
                return;
            }
            TemplateDetailCategoryTextBlock.Text = MarketProxy.GetCategoryByTemplateId(mid);
        }

        /// <summary>
        /// 刷新模板详情面板的按钮名称
        /// </summary>
        /// <param name="mid"></param>
        private void RefreshTemplateButtonStatus(string mid)
        {
            // The detail button uses the same TemplateDownloaded check as the list blocks, so both
            // views agree on a template's state.
            bool isDownloaed = TemplateDownloaded(mid);
            RefreshTemplateButtonStatus(isDownloaed);
        }

        /// <summary>
        /// 刷新模板详情面板的按钮状态
        /// </summary>
        /// <param name="isDownloaded"></param>
        private void RefreshTemplateButtonStatus(bool isDownloaded)
        {
            TemplateDownloadButton.Content = isDownloaded ? "已下载" : "下载模板";
            // Once a template counts as downloaded, the button is disabled and cannot request it
            // again.
            TemplateDownloadButton.IsEnabled = isDownloaded ? false : true;
        }



        #endregion

        /// <summary>
        /// 刷新模板集市的提示面板
        /// </summary>
        /// <param name="empty"></param>
        private void RefreshMarketLoadingTipPanelStatus(bool empty)
        {
            // false uses Hidden rather than Collapsed, so the tip panel keeps its layout space
            // while invisible.
            MarketLoadingTipPanel.Visibility = empty ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        #region 刷新MarketBlock的状态

        /// <summary>
        /// 刷新模板控件的下载标记
        /// </summary>
        /// <param name="mid"></param>
        private void RefreshMarketBlockDownloadFlag(string mid)
        {
            // An id with no cached block is ignored. The update is queued with BeginInvoke, so
            // this method can be called from any thread.
            if (_templateControlMapping == null || !_templateControlMapping.ContainsKey(mid))
            {
                return;
            }
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
            {
                // StopDownload is set before the downloaded state is recomputed through
                // TemplateDownloaded.
                _templateControlMapping[mid].StopDownload = true;
                this.RefreshTemplateDownloadBarStatus(_templateControlMapping[mid], mid);
            });
        }

        /// <summary>
        /// 刷新单个模板下载状态
        /// </summary>
        /// <param name="block"></param>
        /// <param name="mid"></param>
        private void RefreshTemplateDownloadBarStatus(MarketBlock block, string mid)
        {
            // The state is recomputed from the local cache and permissions on every call rather
            // than stored on the block.
            bool isDownloaed = TemplateDownloaded(mid);
            RefreshTemplateDownloadbarStatus(block, isDownloaed);
        }

        /// <summary>
        /// 刷新模板的下载状态
        /// </summary>
        /// <param name="block"></param>
        /// <param name="isDownloaded"></param>
        private void RefreshTemplateDownloadbarStatus(MarketBlock block, bool isDownloaded)
        {
            // A downloaded template shows the flag, reads 已下载 and gets a disabled grid with an
            // arrow cursor. Otherwise it reads 下载 with a hand cursor.
            block.DownloadedFlag.Visibility = isDownloaded ? Visibility.Visible : Visibility.Hidden;
            block.DownloadTextBlock.Text = isDownloaded ? "已下载" : "下载";
            block.DownloadGrid.IsEnabled = isDownloaded ? false : true;
            block.DownloadGrid.Cursor = isDownloaded ? System.Windows.Input.Cursors.Arrow : System.Windows.Input.Cursors.Hand;
        }

        #endregion

        #region 刷新预告片 =====================================================

        /// <summary>
        /// 渲染模来那详情界面的缩略图
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="mid"></param>
        private void RefreshPreviewImage(TemplateDetailInfo detail, string mid)
        {
            // The static image is shown, and the GIF and preview button are hidden, while the
            // preview loads. The string overload below receives the loaded path.
            TemplatePreviewImage.Visibility = System.Windows.Visibility.Visible;
            TemplatePreviewGIF.Visibility = System.Windows.Visibility.Collapsed;
            TemplatePreviewButton.Visibility = System.Windows.Visibility.Collapsed;
            _support.LoadPreviewAsync(detail.preview, mid, RefreshPreviewImage);
        }

        /// <summary>
        /// 刷新预告片
        /// </summary>
        /// <param name="path"></param>
        private void RefreshPreviewImage(string path)
        {
            // The GIF replaces the static image, and the preview button is shown immediately.
            this.Refresh(() =>
            {
                TemplatePreviewImage.Visibility = System.Windows.Visibility.Collapsed;
                TemplatePreviewGIF.Visibility = System.Windows.Visibility.Visible;
                TemplatePreviewButton.Visibility = System.Windows.Visibility.Visible;
                TemplatePreviewGIF.ResetSource(path);
                // When the animation finishes, the GIF stops and the preview button is shown
                // again. A new handler is subscribed on each call.
                TemplatePreviewGIF.OnAnimationCompleted += (s1, e1) =>
                {
                    TemplatePreviewGIF.StopAnimate();
                    TemplatePreviewButton.Visibility = System.Windows.Visibility.Visible;
                };
            });
        }


        #endregion

        #endregion
    }
}
