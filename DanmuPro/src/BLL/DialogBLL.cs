/*
 * Wraps the dialog library's DialogFactory in one static method per dialog kind, plus a startup
 * routine that configures the factory. Each wrapper creates its dialog by type, casts it with as,
 * fills its fields and installs a callback that filters the user's choice before passing it on. It
 * then shows the dialog modelessly, or modally where a mode flag is true or the method always does
 * so. No wrapper returns a value, so callers receive results only through these callbacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Calabash.Dialog;
using CalabashFont;
using Calabash.Dialog.Model;
using Calabash.Tools.Model.Protocol;
using Calabash.Platform.Model;
using CalabashTools;

namespace DanmuPro.BLL
{
    internal class DialogBLL
    {
        /// <summary>
        /// Sets static settings on DialogFactory and on the library's DialogBLL. The wrappers below
        /// do not read any of these settings themselves.
        /// </summary>
        internal static void InitializeDialog()
        {
            // The icon sources are WPF pack URIs, resolved against this assembly's embedded
            // resources.
            DialogFactory.Skin = new Skin
            {
                SystemIconSource = "pack://application:,,,/DanmuPro;component/Images/Logo/logo.ico",
                CustomIconSource = "pack://application:,,,/DanmuPro;component/Images/Logo/logo-small.png",
                TitleBackground = "#FF1981E5",
                FrameBackground = "#FF1981E5"
            };
            DialogFactory.ResetPlatformsStatusUrl("http://update12.example/query/platforms_status.php", new Calabash.Dialog.Model.Req.PlatformsRequestParams
            {
                PlatformId = PluginsMapping.DanmuPro.Id
            });
            // Initializes the factory with a set of platform identifiers. Because it is a HashSet,
            // a repeated name would be stored once.
            DialogFactory.Initialize(new HashSet<string>
            {
                "Huya",
                "Douyu",
                "DouyuSea",
                "Panda",
                "Longzhu",
                "Quanmin",
                "Bilibili",
                "YY",
                "Huomao",
                "PandaXingyan",
                "Zhanqi",
                "Momo",
                "MomoClient",
                "Chushou",
                "173",
                "Zhangyu",
                "QQ.Live",
                "QQ.EGame",
                "Yingke",
                "Huajiao",
                "Laifeng",
                "Dawang",
                "Iqiyi",
                "Meipai",
                "Yizhibo",
                "Twitch",
                "Now",
                "Kuaishou",
                "Zhihu",
                "DouYin",
                "4399"
            });
            // The chooser asks the app for each platform's connect tip.
            Calabash.Dialog.BLL.DialogBLL.ConnectTip = AppBLL.ModifyConnectTipDisplayFlag;
        }

        /// <summary>
        /// An empty buttonContent keeps the dialog's own button label, and only a non-empty value
        /// calls ReButtonContent. buttonContent must not be null, because Equals is called on it.
        /// </summary>
        internal static void Tip(string content, string title = "提示", bool mode = false, string buttonContent = "", System.Action action = null)
        {
            DialogTip dt = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogTip)) as DialogTip;
            dt.Title = title;
            dt.Content = content;
            if (!buttonContent.Equals(""))
            {
                dt.ReButtonContent(buttonContent);
            }
            // OnOkClick is always installed, and the null check runs at click time, so a null
            // action simply makes OK do nothing extra.
            dt.OnOkClick = new System.Action(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
            // With mode true, ShowDialog blocks the caller until the dialog closes. Otherwise Show
            // returns at once and the action runs later, from the click.
            if (mode)
            {
                dt.ShowDialog();
            }
            else
            {
                dt.Show();
            }
        }

        /// <summary>
        /// Follows the same pattern as Tip but has no callback, so the caller cannot learn when the
        /// warning is dismissed.
        /// </summary>
        internal static void Warning(string content, string title = "警告", bool mode = false)
        {
            DialogWarning dialog = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogWarning)) as DialogWarning;
            dialog.Title = title;
            dialog.Content = content;
            if (mode)
            {
                dialog.ShowDialog();
            }
            else
            {
                dialog.Show();
            }
        }

        /// <summary>
        /// Always modeless, so the method returns before the user chooses. The action then receives
        /// whatever DialogResult the dialog reports.
        /// </summary>
        internal static void Question(string content, string title = "咨询", string ok = "确定", string cancel = "取消", Action<Calabash.Dialog.DialogResult> action = null)
        {
            DialogQuestion x = (DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogQuestion)) as DialogQuestion);
            x.Title = title;
            x.Content = content;
            x.ButtonCouple = new Tuple<string, string>(ok, cancel);
            x.OnChosen = new Action <Calabash.Dialog.DialogResult>(delegate (Calabash.Dialog.DialogResult dr)
            {
                if (action != null)
                {
                    action(dr);
                }
            });
            x.Show();
        }

        /// <summary>
        /// Same as Question, except that the action fires only for DialogResult.Ok and any other
        /// choice is dropped.
        /// </summary>
        internal static void QuestionOk(string content, string title = "咨询", string ok = "确定", string cancel = "取消", Action<Calabash.Dialog.DialogResult> action = null)
        {
            DialogQuestion x = (DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogQuestion)) as DialogQuestion);
            x.Title = title;
            x.Content = content;
            x.ButtonCouple = new Tuple<string, string>(ok, cancel);
            x.OnChosen = new Action<Calabash.Dialog.DialogResult>(delegate (Calabash.Dialog.DialogResult dr)
            {
                if (dr.Equals(Calabash.Dialog.DialogResult.Ok) && action != null)
                {
                    action(dr);
                }
            });
            x.Show();
        }

        /// <summary>
        /// The mirror of QuestionOk: only DialogResult.Cancel reaches the action.
        /// </summary>
        internal static void QuestionCancel(string content, string title = "咨询", string ok = "确定", string cancel = "取消", Action<Calabash.Dialog.DialogResult> action = null)
        {
            DialogQuestion x = (DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogQuestion)) as DialogQuestion);
            x.Title = title;
            x.Content = content;
            x.ButtonCouple = new Tuple<string, string>(ok, cancel);
            x.OnChosen = new Action<Calabash.Dialog.DialogResult>(delegate (Calabash.Dialog.DialogResult dr)
            {
                if (dr.Equals(Calabash.Dialog.DialogResult.Cancel))
                {
                    if (action != null)
                    {
                        action(dr);
                    }
                }
            });
            x.Show();
        }

        /// <summary>
        /// Modeless and without a callback; code and content are passed to the dialog as given.
        /// </summary>
        internal static void Error(int code, string content)
        {
            DialogError dialog = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogError)) as DialogError;
            dialog.Code = code;
            dialog.Content = content;
            dialog.Show();
        }

        internal static void Feedback(string plugin, string version, string platform, string room, Action<bool> action, bool mode = false)
        {
            DialogFeedback dialog = (DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogFeedback))
                as DialogFeedback);
            dialog.PluginName = plugin;
            dialog.PluginVersion = version;
            dialog.Platform = new Tuple<string, string>(platform, room);
            // The dialog closes itself only when its feedback response is the string "1". Any
            // other response leaves it open.
            dialog.OnFeedbackRespone = delegate (string d)
            {
                if (d.Equals("1"))
                {
                    dialog.Close();
                }
            };
            // WPF raises IsVisibleChanged both when the dialog appears and when it is hidden or
            // closed. The action therefore receives true on show and false on close.
            dialog.IsVisibleChanged += new DependencyPropertyChangedEventHandler(delegate (object s, DependencyPropertyChangedEventArgs e)
            {
                if (action != null)
                {
                    action(dialog.IsVisible);
                }
            });
            if (mode)
            {
                dialog.ShowDialog();
            }
            else
            {
                dialog.Show();
            }
        }

        /// <summary>
        /// Every parameter except qq has a default, and each value is only assigned to the dialog
        /// for display.
        /// </summary>
        internal static void About(string qq,
            string title = "星光弹幕助手",
            string adv = "弹幕显示、全屏弹幕、自动答谢、礼物统计、弹幕保存，轻松搞定",
            string version = "5.5.4",
            string date = "2021-03-18",
            bool mode = false)
        {
            DialogAbout dialog = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogAbout)) as DialogAbout;
            dialog.Title = title;
            dialog.Adv = adv;
            dialog.QQ = qq;
            dialog.Version = version;
            dialog.Date = date;
            if (mode)
            {
                dialog.ShowDialog();
            }
            else
            {
                dialog.Show();
            }
        }

        /// <summary>
        /// Always modal, so the method returns only after the dialog closes. closeCallBack runs
        /// from the close-button handler and may be null.
        /// </summary>
        internal static void Update(string content, string url, System.Action closeCallBack = null)
        {
            DialogUpdate dialog = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogUpdate)) as DialogUpdate;
            dialog.IsShowImage = true;
            dialog.URL = url;
            dialog.Content = content;
            dialog.OnCloseButtonClick += new RegularHandler(delegate
            {
                closeCallBack?.Invoke();
            });
            dialog.ShowDialog();
        }

        /// <summary>
        /// fontJson is handed over unchanged. The action receives the dialog itself so it can read
        /// the chosen font from it.
        /// </summary>
        internal static void PickFont(string fontJson, Action<DialogPickFont, Calabash.Dialog.DialogResult> action = null, bool mode = false)
        {
            DialogPickFont x = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogPickFont)) as DialogPickFont;
            x.FontJson = fontJson;
            x.OnChosen = new Action<DialogPickFont, Calabash.Dialog.DialogResult>(delegate (DialogPickFont dia, Calabash.Dialog.DialogResult dr)
            {
                if (action != null)
                {
                    action(dia, dr);
                }
            });
            if (mode)
            {
                x.ShowDialog();
            }
            else
            {
                x.Show();
            }
        }

        internal static void PickColor(string color, Action<DialogPickColor, Calabash.Dialog.DialogResult> action = null, bool mode = false)
        {
            // Parses the color string and copies its A, B, G and R bytes into a WpfColor. That
            // object is serialized to JSON, which is the form DialogPickColor takes as its
            // starting color.
            string i_ColorJson = "";
            System.Windows.Media.Color i_Color = ColorUtils.Convert(color);
            CalabashFont.WpfColor i_WpfColor = new CalabashFont.WpfColor();
            i_WpfColor.color.A = i_Color.A;
            i_WpfColor.color.B = i_Color.B;
            i_WpfColor.color.G = i_Color.G;
            i_WpfColor.color.R = i_Color.R;
            i_ColorJson = SerializeJson<CalabashFont.WpfColor>.ConvertJson(i_WpfColor);
            DialogPickColor x = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogPickColor)) as DialogPickColor;
            x.ColorJson = i_ColorJson;
            x.OnChosen = new Action<DialogPickColor, Calabash.Dialog.DialogResult>(delegate (DialogPickColor dia, Calabash.Dialog.DialogResult dr)
            {
                if (action != null)
                {
                    action(dia, dr);
                }
            });
            if (mode)
            {
                x.ShowDialog();
            }
            else
            {
                x.Show();
            }
        }

        /// <summary>
        /// Performs the same conversion as PickColor, but the action fires only when the dialog
        /// reports DialogResult.Ok.
        /// </summary>
        internal static void PickColorOk(string color, Action<DialogPickColor, Calabash.Dialog.DialogResult> action = null, bool mode = false)
        {
            string i_ColorJson = "";
            System.Windows.Media.Color i_Color = ColorUtils.Convert(color);
            CalabashFont.WpfColor i_WpfColor = new CalabashFont.WpfColor();
            i_WpfColor.color.A = i_Color.A;
            i_WpfColor.color.B = i_Color.B;
            i_WpfColor.color.G = i_Color.G;
            i_WpfColor.color.R = i_Color.R;
            i_ColorJson = SerializeJson<CalabashFont.WpfColor>.ConvertJson(i_WpfColor);
            DialogPickColor x = DialogFactory.CreateDialog(typeof(Calabash.Dialog.DialogPickColor)) as DialogPickColor;
            x.ColorJson = i_ColorJson;
            x.OnChosen = new Action<DialogPickColor, Calabash.Dialog.DialogResult>(delegate (DialogPickColor dia, Calabash.Dialog.DialogResult dr)
            {
                if (action != null && dr.Equals(Calabash.Dialog.DialogResult.Ok))
                {
                    action(dia, dr);
                }
            });
            if (mode)
            {
                x.ShowDialog();
            }
            else
            {
                x.Show();
            }
        }

        internal static void ChoosePlatform()
        {

        }
    }
}
