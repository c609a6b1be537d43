/*
 * Helpers for the main window: validate the platform configuration, build the room login address,
 * cache template preview GIFs, show a one-time startup tip, convert displayed items into sign-in
 * danmu models, and decide whether the sign-in add feature is enabled for a platform. The preview
 * download and the startup check run on background tasks and return at once; the startup tip is
 * posted back to the WPF dispatcher. The sign-in add flags come from a local JSON cache that is
 * refreshed from the server once it is more than a day old. The refresh path and the cached path
 * both write the record back to the cache file.
 */
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.DefaultConfigModel;
using DanmuPro.Model.Settings;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace DanmuPro.Support
{
    internal class MainSupport : ISupport
    {
        /// <summary>
        /// True only when every link from conf through DesktopConf and DanmuConf to FansConf is
        /// non-null, so callers may read FansConf without further checks.
        /// </summary>
        internal bool CanInitSpeak(PlatformConf conf)
        {
            if (conf != null && conf.DesktopConf != null && conf.DesktopConf.DanmuConf != null && conf.DesktopConf.DanmuConf.FansConf != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string for any platform that does not match the value from
        /// Encrypt.TEXT; for a match, the room name is appended as the path of the address.
        /// platformId must be non-null, since Equals is called on it.
        /// </summary>
        internal string GetPlatformUrlForLogin(string platformId, string roomName)
        {
            string url = "";
            if (platformId.Equals(CalabashTools.Encrypt.TEXT("Huaya")))
            {
                url = string.Format("http://www.huya.com/{0}", roomName);
            }

            return url;
        }

        /// <summary>
        /// Creates the temp folder on every call so a later download can write into it; the same
        /// mid always maps to the same cached .gif path.
        /// </summary>
        internal string GetTemplatePreviewFile(string mid)
        {
            var dir = Path.Combine(DirectoryBLL.TempDirectory, "Calabash", "DanmuPro");
            DirectoryBLL.CreateFolder(dir, FileAttributes.Normal);

            return Path.Combine(dir, string.Format("{0}.gif", mid));
        }

        /// <summary>
        /// A cache hit calls the handler with the existing file and skips the download; if
        /// DownloadImage returns false the handler is never called. The caller gets no result back,
        /// and the handler may run off the UI thread.
        /// </summary>
        internal void LoadPreviewAsync(string imageUrl, string mid, PreviewDownloadedHandler handler)
        {
            TaskFactory taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
            {
                var gifFile = GetTemplatePreviewFile(mid);

                if (FileIO.ExistFile(gifFile))
                {
                    handler.Invoke(gifFile);
                    return;
                }

                if (Network.DownloadImage(imageUrl, gifFile))
                {
                    handler.Invoke(gifFile);
                }
            });

        }

        /// <summary>
        /// The tip check reads the marker file before it is rewritten, so it sees the state left by
        /// the previous run.
        /// </summary>
        internal void CheckInitialStartupAsync()
        {
            TaskFactory taskFactory = new TaskFactory();
            taskFactory.StartNew(() =>
            {
                var dir = Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "DanmuPro", "Startup");
                var file = "startup.json";
                if (NeedTipLoadOBSSource(Path.Combine(dir, file)))
                {
                    // The dialog is posted to the application dispatcher because it must be shown
                    // on the UI thread, not on this task.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        TipLoadOBSSource();
                    }));
                }

                // Rewritten on every run, whether or not the tip was shown, so a later start with
                // the same version skips the tip.
                ResaveInitialStartupModel(dir, file);
            });
        }

        /// <summary>
        /// Null input returns null, and items whose danmu is null are skipped. Chat and gift
        /// messages get their specific fields; any other type becomes a base SignInDanmu. The
        /// shared client, user and receive time are copied after the type-specific conversion.
        /// </summary>
        internal List<DanmuPro.OtherModule.SignIn.SignInDanmu> Convert(List<ShowItem> items)
        {
            if (items == null)
            {
                return null;
            }

            List<DanmuPro.OtherModule.SignIn.SignInDanmu> danmus = new List<OtherModule.SignIn.SignInDanmu>();
            foreach (ShowItem item in items)
            {
                if (item.danmu != null)
                {
                    DanmuPro.OtherModule.SignIn.SignInDanmu signInDanmu = null;

                    if (item.danmu is Calabash.Platform.Model.ChatMessage)
                    {
                        signInDanmu = Convert2ChatMessage(item);
                    }
                    else if (item.danmu is Calabash.Platform.Model.SendGiftMessage)
                    {
                        signInDanmu = Convert2GiftMessage(item);
                    }
                    else
                    {
                        signInDanmu = new OtherModule.SignIn.SignInDanmu();
                    }

                    signInDanmu.FromClient = item.danmu.FromClient;
                    signInDanmu.FromUser = item.danmu.FromUser;
                    signInDanmu.RecvTime = item.danmu.RecvTime;

                    danmus.Add(signInDanmu);
                }
            }

            return danmus;
        }

        /// <summary>
        /// With no usable cached record, or one older than 3600 * 24 = 86400 seconds, the flags are
        /// fetched again. Example: UpdateTime 1000 and now 90000 gives 89000 &gt; 86400, so the
        /// server is asked. Otherwise the cached flags are used. The result defaults to true.
        /// </summary>
        internal bool CanSignInAddEnable(string platformId)
        {
            bool enable = true;
            var str = FileIO.ReadFromFile(DanmuConfig.SIGNINADD_PATH);
            var result = SerializeJson<DanmuPro.Model.SignIn.SignInAdd>.Instance(str);
            if (result != null)
            {
                if (DateTimeBLL.CurrentSecondStamp() - result.UpdateTime > 3600 * 24)
                {
                    var signInAdd = GetSignInAdd();
                    enable = GetSignInAddEnableValue(signInAdd, platformId);
                }
                else
                {
                    enable = GetSignInAddEnableValue(result, platformId);
                }
            }
            else
            {
                var signInAdd = GetSignInAdd();
                enable = GetSignInAddEnableValue(signInAdd, platformId);
            }

            return enable;
        }

        /// <summary>
        /// UpdateTime is stamped with the current time even when the dictionary came back null. In
        /// that case GetSignInAddEnableValue returns before writing, so nothing is cached and the
        /// next call fetches again.
        /// </summary>
        private Model.SignIn.SignInAdd GetSignInAdd()
        {
            var signInAddDic = SerializeJson<Dictionary<string, bool>>.Instance(Network.HttpGetConnectToServer(string.Format("{0}", DanmuConfig.SIGNIN_ADD_DISPLAY_URL), 15000));

            var signInAdd = new Model.SignIn.SignInAdd();
            signInAdd.SignInAddDic = signInAddDic;
            signInAdd.UpdateTime = DateTimeBLL.CurrentSecondStamp();

            return signInAdd;
        }

        /// <summary>
        /// A platform that is missing from the dictionary keeps the default of true, and so does a
        /// null record or dictionary.
        /// </summary>
        private bool GetSignInAddEnableValue(Model.SignIn.SignInAdd signInAdd, string platformId)
        {
            bool enable = true;

            if (signInAdd == null || signInAdd.SignInAddDic == null)
            {
                return enable;
            }

            if (signInAdd.SignInAddDic.ContainsKey(platformId))
            {
                enable = signInAdd.SignInAddDic[platformId];
            }
            // On the cached path this writes back the original UpdateTime, so reusing the cache
            // does not extend its one-day lifetime.
            FileIO.Write2File(DanmuConfig.SIGNINADD_PATH, SerializeJson<Model.SignIn.SignInAdd>.ConvertJson(signInAdd));

            return enable;
        }

        /// <summary>
        /// The two numbered tips are joined with line breaks into one message under a single title.
        /// </summary>
        private void TipLoadOBSSource()
        {
            List<string> strList = new List<string>();
            strList.Add("1. OBS Classic用户请在小葫芦弹幕源加载后，先点击OBS内的开始串流按钮，再连接房间");
            strList.Add("2. 若列表配置出现错乱，可通过移除问题列表后重新添加来解决");

            DanmuPro.BLL.DialogBLL.Tip(string.Join(Environment.NewLine, strList.ToArray()), "温馨提示");
        }

        /// <summary>
        /// The tip is needed when the marker file is missing, when IsVersionConsistency fails, or
        /// when the stored model is not marked as initialed.
        /// </summary>
        private bool NeedTipLoadOBSSource(string path)
        {
            InitialStartupModel initialStartupModel = new InitialStartupModel();
            if (!FileIO.ExistFile(path))
            {
                return true;
            }

            var content = FileIO.ReadFromFile(path);
            initialStartupModel.Deserialize(content);
            if (initialStartupModel.IsVersionConsistency() && initialStartupModel.Initialed)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The folder is created first because it may not exist on the first run. The model gets
        /// the current version and Initialed = true before it is serialized.
        /// </summary>
        private void ResaveInitialStartupModel(string dir, string file)
        {
            InitialStartupModel initialStartupModel = new InitialStartupModel();
            DirectoryBLL.CreateFolder(dir, FileAttributes.Normal);
            var path = Path.Combine(dir, file);

            initialStartupModel.ResetVersion();
            initialStartupModel.SetInitialed(true);

            FileIO.Write2File(path, initialStartupModel.Serialize());
        }

        /// <summary>
        /// The caller has already checked that danmu is a SendGiftMessage; each cast would throw on
        /// any other type.
        /// </summary>
        private OtherModule.SignIn.SignInGiftMessage Convert2GiftMessage(ShowItem item)
        {
            return new DanmuPro.OtherModule.SignIn.SignInGiftMessage()
            {
                ActualCount = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).ActualCount,
                Combo = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).Combo,
                Count = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).Count,
                GiftId = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).GiftId,
                HitTotal = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).HitTotal,
                IsFree = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).IsFree,
                SendActionId = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).SendActionId,
                ToUserId = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).ToUserId,
                ToUserName = ((Calabash.Platform.Model.SendGiftMessage)item.danmu).ToUserName
            };
        }

        /// <summary>
        /// Convert only calls this after checking that danmu is a non-null ChatMessage; only Text
        /// is copied here.
        /// </summary>
        private OtherModule.SignIn.SignInChatMessage Convert2ChatMessage(ShowItem item)
        {
            if (item.danmu == null)
            {
                return null;
            }
            return new DanmuPro.OtherModule.SignIn.SignInChatMessage()
            {
                Text = ((Calabash.Platform.Model.ChatMessage)item.danmu).Text
            };
        }
    }
}
