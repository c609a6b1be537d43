/*
 * Moves the vip and black name lists between JSON text and the shared in-memory lists. It also
 * pushes stored "speak" settings for gift, follow and join events onto the main window's controls.
 * Import and export refuse to run while a list's add panel is visible or a visible row is in edit
 * mode. Imports then deserialize the picked text, merge it into the shared list by Name, save the
 * list to its file and refresh the view. Each Bind method reads from Settings and queues the
 * control update with Dispatcher.BeginInvoke, so it returns before the UI changes; the
 * random-suffix binders also subscribe handlers that write later user choices back to Settings.
 */
using Calabash.Log;
using Calabash.Net;
using Calabash.Serializer;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DanmuPro.Support;
using CalabashTools;
using System.Windows.Controls;
using static DanmuPro.Model.DefaultConfigModel;
using DanmuPro.ViewModel;
using CalabashTools.Login;
using DanmuPro.UserControls;
using static DanmuPro.BLL.ListBLL;

namespace DanmuPro.ViewBLL
{
    internal partial class MainViewBLL
    {
        /// <summary>
        /// 导入贵族名单Txt
        /// </summary>
        /// <param name="window"></param>
        internal static void ImportTxtVip(MainWindow window,LoginProxy loginProxy)
        {

            if(window == null) return;
            // An open add panel stops the import with a warning before any file is picked, so
            // nothing is read, merged or written.
            if (window.ViplistAddBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法再导入，请完成添加后重试", "警告", true);
                return;
            }

            // The scan starts at index 1, so the panel's first child is never checked. Any visible
            // row whose isEditor is true stops the import with a warning. A child that is not a
            // ListElementViewModel ends the method silently, before a file is picked.
            for(int i =1;i< window.ViplistStackPanel.Children.Count;i++)
            {
                ListElementViewModel listElementViewModel = window.ViplistStackPanel.Children[i] as ListElementViewModel;
                if (listElementViewModel == null) return;

                if (listElementViewModel.Visibility == Visibility.Visible && listElementViewModel.isEditor == true)
                {

                    DialogBLL.Warning("编辑中无法导入，请完成编辑后重试", "警告", true);
                    return;
                }
            }


            // The returned string is used as the file's text, not as a path: its length is
            // size-checked and it is deserialized directly as JSON. An empty result, such as when
            // nothing was picked, ends the import with no message.
            string importPath = CalabashTools.FileIO.GetImportTxtAndJson();
            if (String.IsNullOrEmpty(importPath))
            {
                return;
            }

            // The limit counts characters, not bytes: Length/1024 is rounded and compared to 1024.
            // For example, 1,048,576 characters gives 1024 and passes, while 1,049,600 gives 1025
            // and is rejected.
            if (Math.Round((double)importPath.Length / 1024 ) > 1024)
            {
                DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                return;
            }

            //去除特殊字符
            importPath = importPath.Replace(Environment.NewLine, string.Empty);


            // The text reaches the parser with its line breaks already removed. A null result, a
            // null Elements list and an empty one are all reported as bad format, so an empty
            // import never reaches the merge or the file write.
            DanmuPro.Model.TycoonListSettingModel.ElementList importElementList = CalabashTools.SerializeJson<DanmuPro.Model.TycoonListSettingModel.ElementList>.Instance(importPath);
            if (importElementList == null || importElementList.Elements == null || importElementList.Elements.Count == 0)
            {
                DialogBLL.Warning("文本格式不正确", "警告", true);
                return;
            }

            
            // The merge depends on whether the shared vip list already holds entries: if it has
            // none, the import replaces it; otherwise only new names are appended.
            if (viplistElementList == null || viplistElementList.Elements == null || viplistElementList.Elements.Count == 0)
            {

                // The imported object becomes the shared list itself. Duplicates by Name are then
                // dropped, keeping the first occurrence, because an element survives only when
                // FindIndex of its Name returns its own index. Example: names A, B, A have indices
                // 0, 1, 2; FindIndex for the last A is 0, so the result is A, B.
                viplistElementList = importElementList;
                //去重
                viplistElementList.Elements = viplistElementList.Elements.Where((x, i) => viplistElementList.Elements.FindIndex(z => z.Name == x.Name) == i).ToList();

            }
            else
            {
                //去重
                for (int i = 0; i < importElementList.Elements.Count; i++)
                {
                    // Each imported entry is marked IsAddToVip before the duplicate check. This
                    // happens only in this branch; the replace branch above keeps the flag as it
                    // was read from the text.
                    Model.TycoonListSettingModel.Element importOne = importElementList.Elements[i];
                    importOne.IsAddToVip = true;
                    // The inner loop compares against the shared list as it grows, so a name
                    // already present, or one added earlier in this same import, is skipped.
                    // Example: with existing A and an import of B, A, B, only the first B is
                    // added.
                    for (int j = 0; j < viplistElementList.Elements.Count; j++)
                    {
                        if (importOne.Name.Equals(viplistElementList.Elements[j].Name))
                        {
                            importOne = null;
                            break;
                        }
                    }

                    if (importOne != null)
                    {
                        viplistElementList.Elements.Add(importOne);
                    }
                }
            }

          

            // The merged list is saved to the vip list file first, and then the window's vip list
            // is rebuilt through RefreshVipListModel.
            ListBLL.WriteListJsonToFile(viplistElementList, viplistFilePath);
            RefreshVipListModel(window, loginProxy);

        }


        /// <summary>
        /// 导入黑名单Txt
        /// </summary>
        /// <param name="window"></param>
        internal static void ImportTxtBlack(MainWindow window)
        {
            // Runs the same guards, size check and merge as the vip import, but against the black
            // list controls, the shared black list and its file; imported entries get no
            // IsAddToVip flag.
            if (window == null) return;
            if (window.BlacklistAddBorder.Visibility.Equals(Visibility.Visible))
            {
                DialogBLL.Warning("添加中无法导入，请完成添加后重试", "警告", true);
                return;
            }

            // As in the vip import, index 0 is skipped, and a child that is not a
            // ListElementViewModel ends the method with no warning.
            for (int i = 1; i < window.BlackListStackPanel.Children.Count; i++)
            {
                ListElementViewModel listElementViewModel = window.BlackListStackPanel.Children[i] as ListElementViewModel;
                if (listElementViewModel == null) return;

                if (listElementViewModel.Visibility == Visibility.Visible && listElementViewModel.isEditor == true)
                {

                    DialogBLL.Warning("编辑中无法导入，请完成编辑后重试", "警告", true);
                    return;
                }
            }


            // Again the returned string is the text itself; an empty one means there is nothing to
            // import, and the method just returns.
            string importPath = CalabashTools.FileIO.GetImportTxtAndJson();
            if (String.IsNullOrEmpty(importPath))
            {
                return;
            }

            // Same character-count limit: a rounded Length/1024 above 1024 is rejected.
            if (Math.Round((double)importPath.Length / 1024) > 1024)
            {
                DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                return;
            }

            //去除特殊字符
            importPath = importPath.Replace(Environment.NewLine, string.Empty);


            // Newlines are stripped first; a null list, null Elements or zero elements counts as a
            // format error and nothing is saved.
            Model.BlacklistSettingModel.ElementList importElementList = CalabashTools.SerializeJson<Model.BlacklistSettingModel.ElementList>.Instance(importPath);
            if (importElementList == null || importElementList.Elements == null || importElementList.Elements.Count == 0)
            {
                DialogBLL.Warning("文本格式不正确", "警告", true);
                return;
            }

            if (blacklistElementList == null || blacklistElementList.Elements == null || blacklistElementList.Elements.Count == 0)
            {

                // With no current entries, the imported list replaces the shared one, deduplicated
                // by Name with the first occurrence kept, exactly as in the vip import.
                blacklistElementList = importElementList;
                //去重
                blacklistElementList.Elements = blacklistElementList.Elements.Where((x, i) => blacklistElementList.Elements.FindIndex(z => z.Name == x.Name) == i).ToList();

            }
            else
            {
                //去重
                for (int i = 0; i < importElementList.Elements.Count; i++)
                {
                    Model.BlacklistSettingModel.Element importOne = importElementList.Elements[i];

                    // The check runs against the growing shared list, so repeats inside the
                    // imported text are also dropped after their first addition.
                    for (int j = 0; j < blacklistElementList.Elements.Count; j++)
                    {
                        if (importOne.Name.Equals(blacklistElementList.Elements[j].Name))
                        {
                            importOne = null;
                            break;
                        }
                    }

                    if (importOne != null)
                    {
                        blacklistElementList.Elements.Add(importOne);
                    }
                }
            }

           

            // The black list is saved to its file before the window's black list view is rebuilt.
            ListBLL.WriteListJsonToFile(blacklistElementList, blacklistFilePath);
            RefreshBlackListModel(window);
        }

        /// <summary>
        /// 导出名单txt
        /// </summary>
        /// <param name="listType">导出的类型</param>
        internal static void ExportTxt(string listType,MainWindow window)
        {

            // serialize stays empty unless one of the two branches produces JSON, so an
            // unrecognised listType falls through to the empty check and exports nothing.
            if(window == null) return;
            string serialize = string.Empty;
            // listType is matched, case-sensitively, against the enum member's name as text, that
            // is, the string form of ListBLL.ListType.VipList.
            if (listType == Convert.ToString(ListBLL.ListType.VipList))
            {
                if (window.ViplistAddBorder.Visibility.Equals(Visibility.Visible))
                {
                    DialogBLL.Warning("添加中无法再导出，请完成添加后重试", "警告", true);
                    return;
                }

                // The same editing guard as the imports applies: index 0 is skipped, a visible row
                // in edit mode blocks the export, and a child of another type ends it silently.
                for (int i = 1; i < window.ViplistStackPanel.Children.Count; i++)
                {
                    ListElementViewModel listElementViewModel = window.ViplistStackPanel.Children[i] as ListElementViewModel;
                    if (listElementViewModel == null) return;

                    if (listElementViewModel.Visibility == Visibility.Visible && listElementViewModel.isEditor == true)
                    {

                        DialogBLL.Warning("编辑中无法导出，请完成编辑后重试", "警告", true);
                        return;
                    }
                }


                // A missing or empty list is reported as empty, and no file is exported.
                if (viplistElementList == null || viplistElementList.Elements == null || viplistElementList.Elements.Count == 0)
                {
                    DialogBLL.Warning("名单记录为空", "警告", true);
                    return;
                }

                // The shared vip list is cast to ViplistSettingModel.ElementList and serialized as
                // that type.
                serialize = CalabashTools.SerializeJson<DanmuPro.Model.ViplistSettingModel.ElementList>.ConvertJson((DanmuPro.Model.ViplistSettingModel.ElementList)viplistElementList);
            }
            else if (listType==Convert.ToString(ListBLL.ListType.BlackList))
            {
                if (window.BlacklistAddBorder.Visibility.Equals(Visibility.Visible))
                {
                    DialogBLL.Warning("添加中无法导出，请完成添加后重试", "警告", true);
                    return;
                }

                for (int i = 1; i < window.BlackListStackPanel.Children.Count; i++)
                {
                    ListElementViewModel listElementViewModel = window.BlackListStackPanel.Children[i] as ListElementViewModel;
                    if (listElementViewModel == null) return;

                    if (listElementViewModel.Visibility == Visibility.Visible && listElementViewModel.isEditor == true)
                    {

                        DialogBLL.Warning("编辑中无法导出，请完成编辑后重试", "警告", true);
                        return;
                    }
                }


                // An empty black list is reported the same way, and nothing is exported.
                if (blacklistElementList == null || blacklistElementList.Elements == null || blacklistElementList.Elements.Count == 0)
                {
                    DialogBLL.Warning("名单记录为空", "警告", true);
                    return;
                }

                serialize = CalabashTools.SerializeJson<Model.BlacklistSettingModel.ElementList>.ConvertJson(blacklistElementList);
            }

            // This catches both the unrecognised listType case and a serializer that returned
            // nothing.
            if (string.IsNullOrEmpty(serialize))
            {
                return;
            }


            // Only the JSON text is passed on; no list type or file name goes with it.
            CalabashTools.FileIO.ExportTxt(serialize);

        }

        /// <summary>
        /// 清空贵族元素
        /// </summary>
        internal static void ClearVipElement()
        {
            // Empties the shared vip list in place, keeping the same list object. Nothing is
            // written to the vip file and the window is not refreshed here, so callers that need
            // either must do it themselves.
            if(viplistElementList!=null && viplistElementList.Elements != null)
            {
                viplistElementList.Elements.Clear();
            }
        }
        /// <summary>
        /// 初始化Speak UserControl
        /// </summary>
        /// <param name="window"></param>
        /// <param name="support"></param>
        internal static void InitSpeakUserControlDisplay(MainWindow window,MainSupport support)
        {
            if(window==null ) return;
            // The method returns when CanInitSpeak reports true and carries on only when it
            // reports false. platformConf is passed to it before the null check on the next line.
            if (support.CanInitSpeak(window.platformConf)) return;
            if (window.platformConf==null) return;
            
            // The fans config is read on the calling thread and captured by the lambda, so the
            // queued update uses this object reference.
            PlatformConf.Desktop.Danmu.Fans fansConf = window.platformConf.DesktopConf.DanmuConf.FansConf;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // All four role panels, the filter and option panels for both gift and join,
                    // follow IsRoleShow together. SpeakIsGiftRoleWrapPanel and
                    // SpeakIsJoinRoleWrapPanel are also set by BindSpeakGiftIsRole and
                    // BindSpeakJoinIsRole, so the visibility left on screen comes from whichever
                    // queued update runs last.
                    window.SpeakIsGiftRoleFilterWrapPanel.Visibility = fansConf.IsRoleShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    window.SpeakIsGiftRoleWrapPanel.Visibility = fansConf.IsRoleShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    window.SpeakIsJoinRoleFilterWrapPanel.Visibility = fansConf.IsRoleShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    window.SpeakIsJoinRoleWrapPanel.Visibility = fansConf.IsRoleShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                ));
        }
        /// <summary>
        /// 绑定礼物 开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftFlag(MainWindow window,Settings settings)
        {
            if (window == null || settings == null) return;
            // The flag is read once here. The checkbox and the three gift text boxes (format,
            // merge seconds, cooldown) take the same value, so with the flag off those boxes can't
            // be edited.
            bool isChecked = settings.FindSpeakGiftFlag();
            // BeginInvoke queues the update and returns at once, which lets this method be called
            // from a non-UI thread; the controls change only when the Dispatcher runs the lambda.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsGiftCheckBox.IsChecked = isChecked;
                    window.SpeakGiftFormatTextBox.IsEnabled = isChecked;
                    window.SpeakGiftMergeSecondTextBox.IsEnabled = isChecked;
                    window.SpeakGiftCoolDownTextBox.IsEnabled = isChecked;
                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否附件随机词组
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsRansuf(MainWindow window,Settings settings)
        {
            if (window == null || settings == null) return;
            // Both suffix values are read before the update is queued, and they become the
            // picker's starting state.
            var isChecked = settings.FindSpeakIsGiftRandomSuffix();
            var randomKey = settings.FindSpeakGiftRandomSuffixKey();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                 
                    // The count check keeps a repeated call from adding more pickers: once the
                    // panel holds three or more children, nothing is added and no handlers are
                    // attached.
                    if (window.DesktopSpeakGiftStackPanel.Children.Count >= 3)
                    {
                        return;
                    }
                    // The picker gets the gift words file path, the name ThanksGift, the saved
                    // suffix key and the saved on/off flag.
                    SuffixPickPanel suffixPickPanel = new SuffixPickPanel(DanmuConfig.THANKS_GIFT_WORDS_PATH, "ThanksGift", randomKey, isChecked);
                    window.DesktopSpeakGiftStackPanel.Children.Add(suffixPickPanel);

                    // These handlers write user changes straight back to Settings: the check state
                    // goes to the random-suffix flag and the picked name to the suffix key. They
                    // exist only for a picker created in this call.
                    suffixPickPanel.OnSuffixPickChecked += ((isClicked) =>
                    {
                        settings.SaveSpeakIsGiftRandomSuffix(isClicked);
                    });
                    suffixPickPanel.OnSuffixPicked += ((name) =>
                    {
                        settings.SaveSpeakGiftRandomSuffixKey(name);
                    });
                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启贵族过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsVip(MainWindow window,Settings settings)
        {
            if (window == null || settings == null) return;

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Unlike most binders, the setting is read inside the lambda, so it is read on
                    // the UI thread when the update runs rather than when this method is called.
                    window.SpeakIsGiftVipCheckBox.IsChecked = settings.FindSpeakIsGiftVip();
                 
                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启身份   
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsRole(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsGiftRole();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // The role checkbox and the role options panel share one value, so the options
                    // show only while role filtering is on.
                    window.SpeakIsGiftRoleCheckBox.IsChecked = isCheck;
                    window.SpeakIsGiftRoleWrapPanel.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;

                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启房管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Read inside the lambda, on the UI thread, as in the vip binder.
                    window.SpeakIsGiftManagerCheckBox.IsChecked = settings.FindSpeakIsGiftManager();


                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启超管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsSuperManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Same pattern: the super-manager flag is read when the queued update runs.
                    window.SpeakIsGiftSuperManagerCheckBox.IsChecked = settings.FindSpeakIsGiftSuperManager();


                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启观众
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsAudience(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Same pattern for the audience flag.
                    window.SpeakIsGiftAudienceCheckBox.IsChecked = settings.FindSpeakIsGiftAudience();


                }
                ));

        }
        /// <summary>
        /// 绑定礼物 是否开启等级过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsMinLevel(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsGiftMinLevel();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // The level-filter checkbox and the wrap panel holding the level choice follow
                    // the same value.
                    window.SpeakIsGiftMinLevelCheckBox.IsChecked = isCheck;
                    window.SpeakGiftMinLevelWrapPanel.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;

                }
                ));

        }
        /// <summary>
        /// 绑定礼物 欢迎词
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var format = settings.FindSpeakGiftFormat();
            // An empty stored format returns early, leaving whatever text the box already holds.
            if (String.IsNullOrEmpty(format))
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // The stored format keeps line breaks as the DanmuConfig.NEW_LINE marker;
                    // replacing it with Environment.NewLine shows them as real line breaks in the
                    // text box.
                    window.SpeakGiftFormatTextBox.Text = format.Replace(DanmuConfig.NEW_LINE, Environment.NewLine);


                }
                ));
        }
        /// <summary>
        /// 绑定礼物 聚合间隔
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftMergeSecond(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var mergeSecond = settings.FindSpeakGiftMergeSecond();
            // Convert.ToString turns a null into an empty string, so this returns early when no
            // value is stored; any non-null value passes and is shown through ToString.
            if (string.IsNullOrEmpty(Convert.ToString(mergeSecond)))
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakGiftMergeSecondTextBox.Text = mergeSecond.ToString();


                }
                ));
        }
        /// <summary>
        /// 绑定礼物 欢迎词CD
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            // Same null check as the merge interval: a null cooldown leaves the text box
            // unchanged.
            var cd = settings.FindSpeakGiftCoolDown();
            if (string.IsNullOrEmpty(Convert.ToString(cd)))
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakGiftCoolDownTextBox.Text = cd.ToString();


                }
                ));
        }
        /// <summary>
        /// 绑定礼物 弹幕最低等级
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftMinLevel(MainWindow window, Settings settings,ClientProxy clientProxy)
        {
            if (window == null || settings == null) return;
            // readDict supplies the level choices. With none loaded, the combo box is left
            // untouched and the saved level is not looked up.
            if (readDict == null || readDict.Count == 0) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Items show their Value and are selected by Key, so the Level assigned below
                    // must equal one of readDict's keys to appear as selected.
                    window.SpeakGiftMinLevelComboBox.ItemsSource = readDict;
                    window.SpeakGiftMinLevelComboBox.DisplayMemberPath = "Value";
                    window.SpeakGiftMinLevelComboBox.SelectedValuePath = "Key";
                }
                ));

            // The saved level string is resolved through GetLevelModel; if that yields null, the
            // combo box keeps its items with no selection set.
            string speakGiftMinLevelString = settings.FindSpeakGiftMinLevel();
            LevelModel speakGiftLevelModel = GetLevelModel(speakGiftMinLevelString,clientProxy);
            if (speakGiftLevelModel == null) return;
            // This second BeginInvoke has the same priority as the first and is queued after it,
            // so the items are in place before SelectedValue is set.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakGiftMinLevelComboBox.SelectedValue = speakGiftLevelModel.Level;
                }
                ));
        }

        /// <summary>
        /// 绑定礼物 是否感谢付费礼物
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakGiftIsPay(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            // The pay-gift flag only sets its own checkbox; no other control depends on it here.
            bool isPayGift = settings.FindSpeakThankPayGift();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakThankPayGiftCheckBox.IsChecked = isPayGift;
                }
                ));
        }
        /// <summary>
        /// 绑定关注 开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            // Follow has no merge-seconds box, so only the format and cooldown boxes are enabled
            // or disabled with the flag.
            var isChecked = settings.FindSpeakFollowFlag();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowCheckBox.IsChecked = isChecked;
                    window.SpeakFollowFormatTextBox.IsEnabled = isChecked;
                    window.SpeakFollowCoolDownTextBox.IsEnabled = isChecked;
                }
                ));
        }
        /// <summary>
        /// 绑定关注 是否附件随机词组
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsRansuf(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var isChecked = settings.FindSpeakIsFollowRandomSuffix();
            var randomKey = settings.FindSpeakFollowRandomSuffixKey();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // The same three-child limit as the gift picker, applied to the follow panel.
                    if (window.DesktopSpeakFollowStackPanel.Children.Count >= 3)
                    {
                        return;
                    }
                    // The picker is set up the same way as for gifts, with the follow words path
                    // and the name ThanksFollow; its handlers save to the follow settings.
                    SuffixPickPanel suffixPickPanel = new SuffixPickPanel(DanmuConfig.THANKS_FOLLOW_WORDS_PATH, "ThanksFollow", randomKey, isChecked);
                    window.DesktopSpeakFollowStackPanel.Children.Add(suffixPickPanel);

                    suffixPickPanel.OnSuffixPickChecked += ((isClicked) =>
                    {
                        settings.SaveSpeakIsFollowRandomSuffix(isClicked);
                    });
                    suffixPickPanel.OnSuffixPicked += ((name) =>
                    {
                        settings.SaveSpeakFollowRandomSuffixKey(name);
                    });
                }
                ));

        }
        /// <summary>
        /// 绑定关注 是否开启身份
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsRole(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsFollowRole();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowRoleCheckBox.IsChecked = isCheck;
                    // For follow, the role value toggles the three role checkboxes themselves
                    // rather than a wrap panel as in the gift and join binders; their checked
                    // states are set separately by the binders below.
                    if (!isCheck)
                    {

                        window.SpeakIsFollowManagerCheckBox.Visibility = Visibility.Collapsed;
                        window.SpeakIsFollowSuperManagerCheckBox.Visibility = Visibility.Collapsed;
                        window.SpeakIsFollowAudienceCheckBox.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        window.SpeakIsFollowManagerCheckBox.Visibility = Visibility.Visible;
                        window.SpeakIsFollowSuperManagerCheckBox.Visibility = Visibility.Visible;
                        window.SpeakIsFollowAudienceCheckBox.Visibility = Visibility.Visible;
                    }

                }
                ));

        }
        /// <summary>
        /// 绑定关注 是否开启房管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            // Unlike the gift manager binder, this value is read on the calling thread before
            // queuing.
            bool isCheck = settings.FindSpeakIsFollowManager();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowManagerCheckBox.IsChecked = isCheck;


                }
                ));

        }
        /// <summary>
        /// 绑定关注 是否开启房超级管理员
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsSuperManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsFollowSuperManager();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowSuperManagerCheckBox.IsChecked = isCheck;


                }
                ));

        }
        /// <summary>
        /// 绑定关注 是否开启房间观众
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsAudience(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsFollowAudience();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowAudienceCheckBox.IsChecked = isCheck;


                }
                ));

        }
        /// <summary>
        /// 绑定关注 是否开启等级过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowIsMinLevel(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsFollowMinLevel();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsFollowMinLevelCheckBox.IsChecked = isCheck;
                    // Here the combo box itself is hidden or shown, rather than a wrap panel
                    // around it.
                    window.SpeakFollowMinLevelComboBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;

                }
                ));

        }
        /// <summary>
        /// 绑定关注 欢迎词
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var format = settings.FindSpeakFollowFormat();
            // With no stored follow format, the text box keeps its current text.
            if (String.IsNullOrEmpty(format))
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // NEW_LINE markers become real line breaks for display, as in the gift format.
                    window.SpeakFollowFormatTextBox.Text = format.Replace(DanmuConfig.NEW_LINE, Environment.NewLine);
                }
                ));
        }
        /// <summary>
        /// 绑定关注 欢迎词CD
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var cd = settings.FindSpeakFollowCoolDown();
            // A null cooldown converts to an empty string and skips the update.
            if (string.IsNullOrEmpty(Convert.ToString(cd)))
            {
                return;
            }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakFollowCoolDownTextBox.Text = cd.ToString();


                }
                ));
        }
        /// <summary>
        /// 绑定关注 弹幕最低等级
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakFollowMinLevel(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            if (window == null || settings == null) return;
            // Without level choices in readDict, neither the item list nor the saved follow level
            // is applied.
            if (readDict == null || readDict.Count == 0) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakFollowMinLevelComboBox.ItemsSource = readDict;
                    window.SpeakFollowMinLevelComboBox.DisplayMemberPath = "Value";
                    window.SpeakFollowMinLevelComboBox.SelectedValuePath = "Key";
                }
                ));

            // The saved follow level is mapped through GetLevelModel; a null result leaves the
            // items in place with no selection.
            string speakFollowMinLevelString = settings.FindSpeakFollowMinLevel();
            LevelModel speakFollowLevelModel = GetLevelModel(speakFollowMinLevelString, clientProxy);
            if (speakFollowLevelModel == null) return;
            // Queued after the ItemsSource update at the same priority, so the selection is
            // applied to a combo box that already has its items.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakFollowMinLevelComboBox.SelectedValue = speakFollowLevelModel.Level;
                }
                ));
        }

        /// <summary>
        /// 绑定入场 开关
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            // The join flag enables or disables the join format and cooldown boxes along with its
            // checkbox.
            var isChecked = settings.FindSpeakJoinFlag();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsJoinCheckBox.IsChecked = isChecked;
                    window.SpeakJoinFormatTextBox.IsEnabled = isChecked;
                    window.SpeakJoinCoolDownTextBox.IsEnabled = isChecked;
                }
                ));
        }
        /// <summary>
        /// 绑定入场 是否附件随机词组
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsRansuf(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            var isChecked = settings.FindSpeakIsJoinRandomSuffix();
            var randomKey = settings.FindSpeakJoinRandomSuffixKey();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {

                    // The same three-child limit keeps repeated calls from adding more join
                    // pickers.
                    if (window.DesktopSpeakJoinStackPanel.Children.Count >= 3)
                    {
                        return;
                    }
                    // The picker is built from the join words path and the name ThanksJoin, and
                    // its handlers save to the join suffix settings.
                    SuffixPickPanel suffixPickPanel = new SuffixPickPanel(DanmuConfig.THANKS_JOIN_WORDS_PATH, "ThanksJoin", randomKey, isChecked);
                    window.DesktopSpeakJoinStackPanel.Children.Add(suffixPickPanel);

                    suffixPickPanel.OnSuffixPickChecked += ((isClicked) =>
                    {
                        settings.SaveSpeakIsJoinRandomSuffix(isClicked);
                    });
                    suffixPickPanel.OnSuffixPicked += ((name) =>
                    {
                        settings.SaveSpeakJoinRandomSuffixKey(name);
                    });
                }
                ));

        }
        /// <summary>
        /// 绑定入场 是否开启贵族过滤
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsVip(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // Read inside the lambda, so the value comes from Settings when the UI thread
                    // runs the update.
                    window.SpeakIsJoinVipCheckBox.IsChecked = settings.FindSpeakIsJoinVip();
                 
                }
                ));

        }
        /// <summary>
        /// 绑定入场 是否开启身份   
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsRole(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            bool isCheck = settings.FindSpeakIsJoinRole();
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsJoinRoleCheckBox.IsChecked = isCheck;
                    // This panel is also set from IsRoleShow in InitSpeakUserControlDisplay;
                    // whichever queued update runs later decides its final visibility.
                    window.SpeakIsJoinRoleWrapPanel.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;

                }
                ));

        }
        /// <summary>
        /// 绑定入场 是否开启房管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    // The manager, super-manager and audience join flags are each read inside
                    // their lambdas, on the UI thread.
                    window.SpeakIsJoinManagerCheckBox.IsChecked = settings.FindSpeakIsJoinManager();


                }
                ));

        }
        /// <summary>
        /// 绑定入场 是否开启超管
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsSuperManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsJoinSuperManagerCheckBox.IsChecked = settings.FindSpeakIsJoinSuperManager();


                }
                ));

        }
        /// <summary>
        /// 绑定入场 是否开启观众
        /// </summary>
        /// <param name="window"></param>
        /// <param name="settings"></param>
        internal static void BindSpeakJoinIsAudience(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) return;
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(
                () =>
                {
                    window.SpeakIsJoinAudienceCheckBox.IsChecked = settings.FindSpeakIsJoinAudience();


                }
                ));

        }


    }
}
