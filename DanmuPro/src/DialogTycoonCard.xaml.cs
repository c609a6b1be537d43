/*
 * Shows one shared card window for a single tycoon record, with name, message counts, gift values,
 * level, up to four favourite-style tags and an optional banner link. Callers get the window from
 * Instance, pass data through TycoonCard, which refreshes every view part, and then show it. Every
 * button hides the window rather than closing it, so the same instance and its banner are reused
 * for later cards. The VIP button adds the tycoon through MainViewBLL, and the detail button hands
 * a matching VIP element and fetched detail data to TycoonDialogManagerModel.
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
using System.Windows.Threading;
using Calabash.Widget;
using Calabash.Net;
using Calabash.Dialog;
using CalabashTools;
using System.Windows.Interop;
using CalabashTools.Login;
using DanmuPro.Model;
using DanmuPro.BLL;
using DanmuPro.ViewBLL;
using DanmuPro.Distribute;

namespace DanmuPro
{
    /// <summary>
    /// DialogTycoonCard.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTycoonCard : Window
    {
        /// <summary>
        /// Passed to GetTycoonDetailData when details are requested; it is never set inside this
        /// class.
        /// </summary>
        internal LoginProxy LoginProxy { get; set; }

        /// <summary>
        /// Created once by Instance and never cleared here.
        /// </summary>
        private static DialogTycoonCard _dialogTycoonCard;

        private TycoonCardDataModel _tycoonCardDataModel;

        /// <summary>
        /// Text colours indexed by tag position; GetFinalStyle returns at most four tags, so every
        /// index used stays in range.
        /// </summary>
        private List<string> styleColor = new List<string> { 
            "#FFE7D069",
            "#FF69E780",
            "#FF51D1DC",
            "#FFD3DC09"
        };

        private DialogTycoonCard()
        {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            DeleteAltMenuWindow_SourceInitialized(this);
            this.KeyDown += Tab_KeyDown;
            // Runs only here, so the banner is read once for the lifetime of the shared window,
            // not once per card.
            InitBannerInfo();
        }

        /// <summary>
        /// Reads the banner JSON stored under key 1008. An empty string, a null model or empty text
        /// hides both banner parts. Any exception is swallowed, leaving the banner visibility as
        /// set in XAML. Clicking the text opens the model's Herf link in the default browser.
        /// </summary>
        private void InitBannerInfo()
        {
            try
            {
                String bannerJson = TycoonProxy.Instance().tycoonBannerData[1008];
                if (string.IsNullOrEmpty(bannerJson))
                {
                    TycoonBannerBorder.Visibility = Visibility.Collapsed;
                    TycoonBannerWrapPanel.Visibility = Visibility.Collapsed;
                    return;
                }
                BannerAdvlistModel bannerAdvlistModel = CalabashTools.SerializeJson<BannerAdvlistModel>.Instance(bannerJson);
                if (bannerAdvlistModel == null || string.IsNullOrEmpty(bannerAdvlistModel.Text))
                {
                    TycoonBannerBorder.Visibility = Visibility.Collapsed;
                    TycoonBannerWrapPanel.Visibility = Visibility.Collapsed;
                    return;
                }
                TycoonBannerBorder.Visibility = Visibility.Visible;
                TycoonBannerWrapPanel.Visibility = Visibility.Visible;
                BannerTextBlock.Text = bannerAdvlistModel.Text;
                BannerTextBlock.MouseLeftButtonDown += delegate (object o, MouseButtonEventArgs e)
                {
                    CalabashTools.Network.OpenSiteByDefaultBrowser(bannerAdvlistModel.Herf);
                };
            }
            catch
            {
            }
        }


        /// <summary>
        /// Later calls return the same window, still holding the previous card data until
        /// TycoonCard is called again.
        /// </summary>
        public static DialogTycoonCard Instance()
        {
            if (_dialogTycoonCard == null)
            {
                _dialogTycoonCard = new DialogTycoonCard();
            }
            return _dialogTycoonCard;
        }

        /// <summary>
        /// Returns the window so setting data and showing it can be chained.
        /// </summary>
        public DialogTycoonCard TycoonCard(TycoonCardDataModel tycoonCardDataModel)
        {
            _tycoonCardDataModel = tycoonCardDataModel;
            RefreshContent();
            return this;
        }

        /// <summary>
        /// A null model only disables both buttons, so the previous card's text stays on screen.
        /// RefreshButtonContent runs after the buttons are enabled because it may disable the VIP
        /// button again.
        /// </summary>
        private void RefreshContent()
        {
            if (_tycoonCardDataModel == null)
            {
                AddToVipButton.IsEnabled = false;
                DetailButton.IsEnabled = false;
                return;
            }
            AddToVipButton.IsEnabled = true;
            DetailButton.IsEnabled = true;
            RefreshButtonContent();
            RefreshBaseInfo();
            RefreshFavStyle();
        }

        private void RefreshBaseInfo()
        {
            TycoonNameTextBlock.Text = _tycoonCardDataModel.Base.FromName;

            SevenMsgNumTextBlock.Text = Convert.ToString(_tycoonCardDataModel.Base.SevenMsgNum);
            TotalMsgNumTextBlock.Text = Convert.ToString(_tycoonCardDataModel.Base.AllTimeMsgNum);

            SevenGitfValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(_tycoonCardDataModel.Base.SevenGiftValue);
            // The unit text appears only from 10000 upward: 25000 shows it, 9999 leaves it empty.
            SaveGiftUnitTextBlock.Text = (_tycoonCardDataModel.Base.SevenGiftValue >= 10000) ? Encrypt.TEXT("万") : "";

            TotalGiftValueTextBlock.Text = Encrypt.TEXT("￥") + PlatformBLL.SmartExpression(_tycoonCardDataModel.Base.AllTimeGiftValue);
            TotalGiftUnitTextBlock.Text = (_tycoonCardDataModel.Base.AllTimeGiftValue >= 10000) ? Encrypt.TEXT("万") : "";

            MainViewBLL.RefreshTycoonLevel(_tycoonCardDataModel.Base.Level, _tycoonCardDataModel.Base.LastLevel, TycoonLevelWrapPanel);
        }

        private void RefreshFavStyle()
        {
            if (_tycoonCardDataModel.FavStyle == null
                || _tycoonCardDataModel.FavStyle.Count == 0)
            {
                TycoonFavStylesWrapPanel.Visibility = Visibility.Collapsed;
                return;
            }

            TycoonFavStylesWrapPanel.Visibility = Visibility.Visible;
            // Clearing first keeps tags from earlier cards from piling up in the shared window.
            TycoonFavStyleListPanel.Children.Clear();

            List<string> finalStyle = GetFinalStyle(_tycoonCardDataModel.FavStyle);

            for (int i = 0; i < finalStyle.Count; i++)
            {
                TextBlock textBlock = new TextBlock();
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Top;
                textBlock.Margin = new Thickness(10, 0, 0, 0);
                textBlock.TextWrapping = TextWrapping.NoWrap;
                textBlock.Foreground = new SolidColorBrush(ColorUtils.Convert(styleColor[i]));
                textBlock.Text = finalStyle[i];
                TycoonFavStyleListPanel.Children.Add(textBlock);
            }
        }

        /// <summary>
        /// Splits each entry on ASCII and full-width commas, skips empty pieces and duplicates, and
        /// stops at four tags. If four are kept and the first three total 12 or more characters,
        /// the fourth is dropped. Example: ["ab,cd","ef，ghijkl"] gives ab, cd, ef, ghijkl; lengths
        /// 2+2+2=6, so all four stay.
        /// </summary>
        private List<string> GetFinalStyle(List<string> styleList)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < styleList.Count; i++)
            {
                // Stops reading further entries once the inner loop has filled four tags.
                if (result.Count >= 4)
                {
                    break;
                }

                string[] words = styleList[i].Split(new char[] { ',', '，' },
                    StringSplitOptions.RemoveEmptyEntries);

                Console.WriteLine( String.Join(" && ", words)  );

                for (int j = 0; j < words.Length; j++)
                {
                    if (!result.Contains(words[j]))
                    {
                        result.Add(words[j]);
                    }
                    if (result.Count >= 4)
                    {
                        break;
                    }
                }
            }
            if (result.Count == 4
                && result[0].Length + result[1].Length + result[2].Length >= 12)
            {
                Console.WriteLine("remove:" + result[3]);
                result.RemoveAt(3);
            }

            return result;
        }

        /// <summary>
        /// Starts from the enabled add state, then looks for a VIP element whose Id equals FromId;
        /// a match disables the button and shows the added label. A null or empty VIP list leaves
        /// the button enabled.
        /// </summary>
        private void RefreshButtonContent()
        {
            TycoonListSettingModel.ElementList vipList = MainViewBLL.viplistElementList;

            AddToVipButton.IsEnabled = true;
            AddToVipButton.Content = Encrypt.TEXT("添加到VIP名单");

            if (vipList != null
                && vipList.Elements != null && vipList.Elements.Count > 0)
            {
                for (int i = 0; i < vipList.Elements.Count; i++)
                {
                    TycoonListSettingModel.Element element = vipList.Elements[i];
                    if (element.Id != null && element.Id.Equals(_tycoonCardDataModel.Base.FromId))
                    {
                        AddToVipButton.IsEnabled = false;
                        AddToVipButton.Content = Encrypt.TEXT("已添加");
                        return;
                    }
                }

            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Hides the card first. If the tycoon is in the VIP list, that element is used; otherwise
        /// a fresh empty Element is passed on. The save handler copies the remark into that
        /// element's Reason only when both names are non-empty and equal.
        /// </summary>
        private void DetailButton_Click(object sender, RoutedEventArgs e)
        {
            if (_tycoonCardDataModel == null)
            {
                return;
            }

            Hide();

            TycoonListSettingModel.Element element = new TycoonListSettingModel.Element();
            TycoonDetailModel tycoonDetailModel = TycoonProxy.Instance().GetTycoonDetailData(_tycoonCardDataModel.Base.FromId,LoginProxy);
            TycoonDialogManagerModel tycoonDialogManagerModel = TycoonDialogManagerModel.Instance();

            if (MainViewBLL.viplistElementList != null
                    && MainViewBLL.viplistElementList.Elements != null
                    && tycoonDetailModel != null)
            {
                for (int i = 0; i < MainViewBLL.viplistElementList.Elements.Count; i++)
                {
                    TycoonListSettingModel.Element temp = MainViewBLL.viplistElementList.Elements[i];
                    if (temp.Id != null
                        && tycoonDetailModel.Data.Base.FromId != null
                        && temp.Id.Equals(tycoonDetailModel.Data.Base.FromId))
                    {
                        element = temp;
                        break;
                    }
                }
            }
            tycoonDialogManagerModel.tycoonDialogInfo.OnSaveCardButtonClick += delegate (string remark, TycoonListSettingModel.Element tempElement)
            {
                if (element != null
                    && tempElement != null
                    && !string.IsNullOrEmpty(element.Name)
                    && !string.IsNullOrEmpty(tempElement.Name)
                    && element.Name.Equals(tempElement.Name))
                {
                    element.Reason = remark;
                }
            };
            tycoonDialogManagerModel.AddInfo(element).DetailInfo(tycoonDetailModel).AddButton(null).ShowDialogInfo();
        }

        private void AddToVipButton_Click(object sender, RoutedEventArgs e)
        {
            if (_tycoonCardDataModel == null)
            {
                return;
            }
            // The button is locked only when the add call reports success.
            if (MainViewBLL.TycoonAddClick(TycoonBLL.ChangeToViewModel(_tycoonCardDataModel)))
            {
                AddToVipButton.IsEnabled = false;
                AddToVipButton.Content = Encrypt.TEXT("已添加");
            }
        }


        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        /// <summary>
        /// Gets the system menu of the window's handle and calls RemoveMenu for each index, walking
        /// from the last item down to the first.
        /// </summary>
        internal static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            IntPtr hWnd = new WindowInteropHelper(window).Handle;
            IntPtr systemMenu = WindowCtrl.GetSystemMenu(hWnd, 0);
            int length = WindowCtrl.GetMenuItemCount(systemMenu);
            for (int i = length - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(systemMenu, i, 1026);
            }
        }

        private void Tab_KeyDown(object sender, KeyEventArgs e)
        {
            WindowExtention.ShieldingTab(this, e);
        }

        #region 外部调用方法

        /// <summary>
        /// Hides the window only if the shared instance exists, so Instance can return it later.
        /// </summary>
        public void CloseDialogTycoonCard()
        {
            if (_dialogTycoonCard == null)
            {
                return;
            }
            Hide();
        }

        #endregion
    }

}
