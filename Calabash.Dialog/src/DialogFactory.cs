/*
 * Builds the program's dialog windows from a dialog type and keeps the set of streaming platforms
 * that the platform chooser may show. Callers set the static Skin and may call
 * ResetPlatformsStatusUrl to change the status address. They then call Initialize, which loads
 * dialog resources and fills _platforms from the remote status list. CreateDialog picks a builder
 * by the type's simple name, and most builders apply the current Skin and hook ShieldingAlt before
 * returning the window unshown. All state here is static, so every caller shares one platform set,
 * one status address and one skin.
 */
using System.Linq;
using System.Collections.Generic;
using CalabashTools;
using Calabash.Dialog.Model;
using Calabash.Dialog.Model.Req;
using Calabash.Dialog.Model.Resp;
using Calabash.Dialog.BLL;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogFactory无法读取到自定义name，暂时硬编码
    /// </summary>
    public class DialogFactory
    {
        #region 成员
        #region 字段
        /// <summary>
        /// 激活平台列表(运行时重新赋值)
        /// </summary>
        private static ISet<string> _platforms = new HashSet<string>();

        /// <summary>
        /// Read only when a platform list is loaded, so a replacement made through
        /// ResetPlatformsStatusUrl must come before Initialize to take effect.
        /// </summary>
        private static string _platformsStatusUrl = "http://update.vendor.example/query/platforms_status2.php";
        #endregion

        #region 属性
        /// <summary>
        /// Read by CreateDialog on each call, so a change affects only dialogs created afterwards.
        /// It stays null until set, and the Skin setters in DialogPosition and DialogTipopup catch
        /// the exception a null value raises.
        /// </summary>
        public static Skin Skin { get; set; }
        #endregion
        #endregion

        #region 方法
        #region 支持方法
        /// <summary>
        /// 更新远程在线状态地址
        /// </summary>
        /// <param name="url">前缀</param>
        /// <param name="params">URL参数</param>
        public static void ResetPlatformsStatusUrl(string url, PlatformsRequestParams @params)
        {
            // The prefix is not url itself but the text returned by an HTTP GET to url, with a
            // 15000 timeout argument. That text and params.ToString() are joined by '?', so a
            // response of A and params text k=v gives A?k=v.
            _platformsStatusUrl = string.Format("{0}?{1}", Network.HttpGetConnectToServer(url, 15000), @params.ToString());
        }

        /// <summary>
        /// 初始化全部弹窗信息、支持平台弹窗的平台列表
        /// </summary>
        [System.Obsolete("改为调用包含参数的 Initialize(ISet<string> defultPids)")]
        public static void Initialize()
        {
            // Resources load before the platform list is fetched. This overload keeps every
            // platform reported online, or the built-in set when the fetch fails or returns
            // nothing.
            DialogViewBLL.LoadResources();

            ResetPlatformList();
        }

        /// <summary>
        /// 初始化全部弹窗信息、支持平台弹窗的平台列表
        /// </summary>
        public static void Initialize(ISet<string> defultPids)
        {
            // Only platforms that are both in defultPids and reported online end up in _platforms.
            // A failed request leaves the set empty rather than falling back to defaults.
            DialogViewBLL.LoadResources();

            ResetPlatformList(defultPids);
        }

        /// <summary>
        /// 依据字符串生产对诧框实例，名称必须和对话框窗体名相同，如字符串为DialogSplash
        /// </summary>
        /// <returns></returns>
        public static IDialog CreateDialog(System.Type dialogType)
        {
            // Matching uses Type.Name only, so the namespace is ignored and any type with one of
            // these simple names gets the listed dialog. A type not named here returns null, which
            // callers must handle.
            switch (dialogType.Name)
            {
                case "DialogChoosePlatform":
                    return CreateChoosePlatformDialog(Skin);

                case "DialogWarning":
                    return CreateWarningDialog(Skin);

                case "DialogTip":
                    return CreateTipDialog(Skin);

                case "DialogLoading":
                    return CreateLoadingDialog(Skin);

                case "DialogFeedback":
                    return CreateFeedbackDialog(Skin);

                case "DialogError":
                    return CreateErrorDialog(Skin);

                case "DialogExit":
                    return CreateExitDialog(Skin);

                case "DialogPickColor":
                    return CreatePickColorDialog(Skin);

                case "DialogPickFont":
                    return CreatePickFontDialog(Skin);

                case "DialogPosition":
                    return CreatePositionDialog(Skin);

                case "DialogQuestion":
                    return CreateQuestionDialog(Skin);

                case "DialogAbout":
                    return CreateAboutDialog(Skin);

                case "DialogSplash":
                    return CreateSplashDialog(Skin);

                case "DialogLog":
                    return CreateLogDialog(Skin);

                case "DialogUpdate":
                    return CreateUpdateDialog(Skin);

                case "DialogFindOBS":
                    return CreateFindobsDialog(Skin);

                case "DialogSafeModeError":
                    return CreateSafeModeErrorDialog(Skin);

                default:
                    return null;
            }
        }
        #endregion

        #region 生成各类对话框
        private static IDialog CreateChoosePlatformDialog(Skin skin)
        {
            // The platform set is copied into a new list at this point, so a later Initialize does
            // not change a chooser that already exists. Before Initialize the list is empty.
            var dialog = new DialogChoosePlatform()
            {
                ScenePath = "scenes.json",
                HistoryPath = "history.json",

                DisplayPlatformList = _platforms.ToList(),
                Skin = skin,
                SceneModel = SceneModel.None
            };

            // Must run before the window is shown, because it only hooks SourceInitialized, which
            // fires when the window handle is created.
            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateWarningDialog(Skin skin)
        {
            var dialog = new DialogWarning()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateTipDialog(Skin skin)
        {
            var dialog = new DialogTip()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateLoadingDialog(Skin skin)
        {
            var dialog = new DialogLoading()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateFeedbackDialog(Skin skin)
        {
            var dialog = new DialogFeedback()
            {
                Skin = skin,
                URL = "http://service.streamtool.example:7001/recv_tip.php"
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateErrorDialog(Skin skin)
        {
            var dialog = new DialogError()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateExitDialog(Skin skin)
        {
            var dialog = new DialogExit()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreatePickColorDialog(Skin skin)
        {
            var dialog = new DialogPickColor()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreatePickFontDialog(Skin skin)
        {
            var dialog = new DialogPickFont()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreatePositionDialog(Skin skin)
        {
            var dialog = new DialogPosition()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateQuestionDialog(Skin skin)
        {
            var dialog = new DialogQuestion()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateAboutDialog(Skin skin)
        {
            var dialog = new DialogAbout()
            {
                Skin = skin,
                AuthSite = "http://www.streamtool.example",
                DormelorSite = "http://www.vendor.example",
                Email = "contact@streamtool.example"
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateSplashDialog(Skin skin)
        {
            // The splash window is given no Skin; its own Skin setter ignores any value.
            var dialog = new DialogSplash()
            {
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateLogDialog(Skin skin)
        {
            var dialog = new DialogLog()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateUpdateDialog(Skin skin)
        {
            var dialog = new DialogUpdate()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }

        private static IDialog CreateFindobsDialog(Skin skin)
        {
            // Unlike the other builders, this one makes no ShieldingAlt call, so this window keeps
            // its system menu.
            var dialog = new DialogFindOBS()
            {
                Skin = skin
            };
            return dialog;
        }

        private static IDialog CreateSafeModeErrorDialog(Skin skin)
        {
            var dialog = new DialogSafeModeError()
            {
                Skin = skin
            };

            dialog.ShieldingAlt();

            return dialog;
        }
        #endregion

        #region 助手
        /// <summary>
        /// 获取静态平台列表
        /// </summary>
        /// <returns></returns>
        [System.Obsolete("改为调用两个参数的 GetPlatformList(string url, ISet<string> defultPids)")]
        private static ISet<string> GetPlatformList(string url)
        {
            // Fallback set, returned unchanged when the remote request throws or yields an empty
            // list.
            ISet<string> platforms = new HashSet<string>()
            {
                "Huya","Douyu","DouyuSea","Panda","Longzhu","Quanmin",

                "Bilibili","YY","Huomao","PandaXingyan","Zhanqi","Momo",

                "Chushou","173","Zhangyu","QQ.Live","QQ.EGame","Yingke",

                "Huajiao","Laifeng",
                
                "Dawang","Iqiyi","Meipai","Yizhibo","Twitch"
            };

            //读取远程服务器文件并强转为指定类型
            try
            {
                // A null result makes Count throw. The catch swallows it, so the fallback set is
                // returned.
                IEnumerable<PlatformOnlineResp> list = SerializeJson<IList<PlatformOnlineResp>>
                    .Instance(Network.HttpGetConnectToServer(url, 15000));
                //拿到本地化文件成功后才清空平台支持列表
                if (0 < list.Count())
                {
                    // Defaults are dropped only once the remote list has entries, and are then
                    // replaced by the online entries alone. For example, A online and B offline
                    // returns {A}, and a list where every entry is offline returns an empty set.
                    platforms.Clear();
                }

                foreach (var platform in list)
                {
                    if (platform.online)
                    {
                        platforms.Add(platform.pid);
                    }
                }
            }
            catch
            {
            }

            return platforms;
        }

        /// <summary>
        /// 获取静态平台列表
        /// </summary>
        /// <returns></returns>
        private static ISet<string> GetPlatformList(string url, ISet<string> defultPids)
        {
            // No fallback here: the result starts empty, and a failed request leaves it empty or
            // partly filled.
            ISet<string> platforms = new HashSet<string>();

            //读取远程服务器文件并强转为指定类型
            try
            {
                IEnumerable<PlatformOnlineResp> list = SerializeJson<IList<PlatformOnlineResp>>
                    .Instance(Network.HttpGetConnectToServer(url, 15000));

                foreach (var platform in list)
                {
                    // Intersects the remote online state with the caller's ids. For example,
                    // defultPids {A, B} with A online, B offline and C online gives {A}; C is
                    // dropped because the caller did not list it.
                    if (platform.online && defultPids.Contains(platform.pid))
                    {
                        platforms.Add(platform.pid);
                    }
                }
            }
            catch
            {
            }

            return platforms;
        }

        /// <summary>
        /// 设置静态平台列表
        /// </summary>
        /// <returns></returns>
        [System.Obsolete]
        private static void ResetPlatformList()
        {
            //读取远程服务器文件并强转为指定类型
            _platforms = GetPlatformList(_platformsStatusUrl);
        }

        /// <summary>
        /// 设置静态平台列表
        /// </summary>
        /// <returns></returns>
        private static void ResetPlatformList(ISet<string> defultPids)
        {
            // Replaces the shared set wholesale rather than merging, so each Initialize discards
            // the previous result.
            _platforms = GetPlatformList(_platformsStatusUrl, defultPids);
        }
        #endregion
        #endregion
    }
}
