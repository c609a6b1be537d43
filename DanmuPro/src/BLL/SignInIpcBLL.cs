/*
 * Builds sign-in and score messages for the current room and sends them to the sign-in service
 * through the IPC client. Most sign-in commands are then also serialized to JSON and added to the
 * score command cache. The Get* builders fill in the room key from ClientProxy's platform id and
 * room name, the plugin id, a business id from the GUID helpers and the current second stamp; the
 * Send* methods use those builders or build their factor inline. Each sender returns silently when
 * a required object is null. A null IPC client skips only the send, while any caching still
 * happens. OpenSignIn sets the startup order: the sign-in flag first, a 50 ms pause, then the
 * streak bonus list.
 */
using DanmuPro.IPC;
using System;
using System.Threading;

namespace DanmuPro.BLL
{
    /// <summary>
    /// Holds no fields; every member is internal static and fetches the shared singletons
    /// (ClientProxy, ScoreCacheStorage, IPCClientCore, Settings) at call time, so results depend on
    /// their state when the call is made.
    /// </summary>
    class SignInIpcBLL
    {
        #region 签到入口
        /// <summary>
        /// 插件签到链接开关
        /// </summary>
        /// <param name="clientProxy">客户端列表</param>
        /// <param name="scoreCacheStorage">弹幕积分命令发送本地缓存器</param>
        /// <returns></returns>
        internal static void SendSignInFlag(Distribute.ClientProxy clientProxy, Model.Storage.ScoreCacheStorage scoreCacheStorage)
        {
            // If any dependency is missing the call does nothing at all: no message is sent and no
            // cache entry is added.
            if (clientProxy == null || scoreCacheStorage == null || IPCClientCore.Instance() == null || Settings.Instance("settings.ini") == null)
            { return; }
            // Exceptions from building, sending or serializing are swallowed; one thrown before
            // the cache Add means the command is neither confirmed nor cached, and the caller is
            // not told.
            try
            {
                // Sign-in factors take their business id from GetGuidSuffix, while the request
                // builders further down use GetGuidPrefix.
                Calabash.Business.Score.Command.Args.SignInDateFactor factor = new Calabash.Business.Score.Command.Args.SignInDateFactor()
                {
                    PluginId = Conf.DanmuConfig.ID,
                    SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp(),
                    BusinessId = CalabashTools.GuidBLL.GetGuidSuffix(),
                    UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                };

                // Sending and caching are independent steps: a null client skips only this send,
                // and the JSON below is still cached.
                if (IPCClientCore.Instance().client != null)
                    IPCClientCore.Instance().client.SendMessage(factor);

                //将状态查询命令缓存下来
                string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.SignInDateFactor>.ConvertJson(factor);
                // The second cache argument is null here; in this class only SendSignInScore
                // passes an object there.
                scoreCacheStorage.Add(json, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 插件签到链接发送连续签到积分
        /// </summary>
        /// <param name="seriesList">连续签到json列表</param>
        /// <param name="isSeries">是否连续签到</param>
        /// <param name="room">发送渠道</param>
        /// <param name="scoreCacheStorage">弹幕积分命令发送本地缓存器</param>
        /// <returns></returns>
        internal static void SendSeriesSignInList(string seriesList, bool isSeries, Calabash.Tools.Model.Protocol.UniqueRoom room, Model.Storage.ScoreCacheStorage scoreCacheStorage)
        {
            // A null or empty list string ends the call before any parsing, so no streak message
            // goes out at all.
            if (String.IsNullOrEmpty(seriesList) || scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            // Parses the streak configuration JSON from settings; a null result or a missing
            // BonusElements collection stops the send, so a malformed setting sends nothing rather
            // than an empty list.
            Model.SignInSettingModel.RuleSetting.BonusElementList seriesListRL = CalabashTools.SerializeJson<Model.SignInSettingModel.RuleSetting.BonusElementList>.Instance(seriesList);
            //对配置信息中的连续签到项目进行校验判断
            if (seriesListRL == null || seriesListRL.BonusElements == null)
            {
                return;
            }

            // SeriesSignList is filled with Add below without being created here, so this relies
            // on the factor exposing a ready list.
            Calabash.Business.Score.Command.Args.SeriesSignListFactor seriesSignListFactor = new Calabash.Business.Score.Command.Args.SeriesSignListFactor();

            // Copies each configured element in order into one cell: ContinueDays becomes Days and
            // ExtraIntegral is cast to decimal as Score, e.g. an element of 7 days with 5 extra
            // points gives Days = 7, Score = 5; an empty BonusElements collection sends a factor
            // with an empty list.
            for (int j = 0; j < seriesListRL.BonusElements.Count; j++)
            {
                Model.SignInSettingModel.RuleSetting.BonusElement bonusElement = seriesListRL.BonusElements[j];
                Calabash.Business.Score.Command.Args.SeriesSignCellFactor cell = new Calabash.Business.Score.Command.Args.SeriesSignCellFactor();
                cell.Days = bonusElement.ContinueDays;
                cell.Score = (decimal)bonusElement.ExtraIntegral;
                seriesSignListFactor.SeriesSignList.Add(cell);
            }
            // The switch state goes out with the list whether true or false, so the receiver gets
            // both the thresholds and whether streak bonuses apply in one message.
            seriesSignListFactor.isSeries = isSeries;
            // This path always marks its origin as Other.
            seriesSignListFactor.Origin = Calabash.Business.Score.Response.Model.SignInOrigin.Other;
            seriesSignListFactor.BusinessId = CalabashTools.GuidBLL.GetGuidSuffix();
            seriesSignListFactor.PluginId = Conf.DanmuConfig.ID;
            // The room comes from the caller (OpenSignIn builds it) instead of being read from
            // ClientProxy here.
            seriesSignListFactor.UniqueRoom = room;

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(seriesSignListFactor);
            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.SeriesSignListFactor>.ConvertJson(seriesSignListFactor);
            scoreCacheStorage.Add(json, null);
        }

        /// <summary>
        /// 插件签到链接发送签到积分
        /// </summary>
        /// <param name="factor">签到因子</param>
        /// <param name="scoreCacheStorage">弹幕积分命令发送本地缓存器</param>
        /// <param name="danmu">弹幕</param>
        /// <returns></returns>
        internal static void SendSignInScore(Calabash.Business.Score.Command.Args.SignInFactor factor, Model.Storage.ScoreCacheStorage scoreCacheStorage, DanmuPro.OtherModule.SignIn.SignInDanmu danmu)
        {
            // The caller builds the factor; this method only forwards it and caches it, without
            // touching its fields.
            if (factor == null || scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);
            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.SignInFactor>.ConvertJson(factor);
            // The originating danmu is stored next to the JSON, so the cache entry stays linked to
            // the message that produced this score.
            scoreCacheStorage.Add(json, danmu);
        }

        /// <summary>
        /// 发送签到赠送积分
        /// </summary>
        /// <param name="importFactor"></param>
        /// <param name="scoreCacheStorage"></param>
        internal static void SendSignInImportScore(Calabash.Business.Score.Command.Args.SignInImportFactor importFactor, Model.Storage.ScoreCacheStorage scoreCacheStorage)
        {
            // Unlike the other score senders in this region, the import factor is only sent and is
            // never added to the cache.
            if (importFactor == null || scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(importFactor);
        }

        /// <summary>
        /// Announces the logged-in anchor and the daily reset time; matches the token overload
        /// below except that it checks loginProxy before fetching the singletons and sends no
        /// Token.
        /// </summary>
        internal static void SendUserChanged(CalabashTools.Login.LoginProxy loginProxy)
        {
            if (loginProxy == null || loginProxy.LoginUserInfo == null)
            { return; }

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            Model.Storage.ScoreCacheStorage scoreCacheStorage = Model.Storage.ScoreCacheStorage.Instance();
            if (clientProxy == null || scoreCacheStorage == null || IPCClientCore.Instance() == null || loginProxy == null || loginProxy.LoginUserInfo == null)
            {
                return;
            }

            //2.获取基础数据：主播信息
            Calabash.Business.Score.Model.Anchor anchor = new Calabash.Business.Score.Model.Anchor(new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName), loginProxy.LoginUserInfo.UserId).Rename(loginProxy.LoginUserInfo.UserName);
            // Marks the anchor as signed in at the current second before it goes into the factor.
            anchor.LastSignInStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp();//case:10278修改
            if (anchor == null)
            { return; }


            //3.获取基础数据：每日清零定时器信息
            DateTime cutoffTime = CalabashTools.DateTimeBLL.GetDateTimeByString(Settings.Instance("settings.ini").FindSignInCutoffTime());
            // Seconds after midnight of the cutoff time: a cutoff of 04:30:15 gives 4*3600 + 30*60
            // + 15 = 16215, sent as ZeroPointSeekSecond; only the time of day counts here, while
            // CutoffTime below carries the converted full DateTime.
            int zerotimerPoint = (cutoffTime.Hour * 60 * 60 + cutoffTime.Minute * 60 + cutoffTime.Second);

            //4.操作插件ipc config发送账户变更消息
            Calabash.Business.Score.Command.Args.UserChangedFactor factor = new Calabash.Business.Score.Command.Args.UserChangedFactor()
            {
                //1.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidSuffix(),
                //2.基础数据
                Anchor = anchor,
                //3.非全携带数据
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp(),
                CutoffTime = CalabashTools.DateTimeBLL.ConvertDateTimeInt(cutoffTime),
               ZeroPointSeekSecond = zerotimerPoint,

            };

            // Sent first, then cached under the same JSON form, as in the other user-changed
            // overload.
            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.UserChangedFactor>.ConvertJson(factor);
            scoreCacheStorage.Add(json, null);


        }

        /// <summary>
        /// Same message as the overload above plus the caller's token in Token; loginProxy and its
        /// user info are checked only together with the singletons.
        /// </summary>
        internal static void SendUserChanged(CalabashTools.Login.LoginProxy loginProxy,string token)
        {
          

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            Model.Storage.ScoreCacheStorage scoreCacheStorage = Model.Storage.ScoreCacheStorage.Instance();
            if (clientProxy == null || scoreCacheStorage == null || IPCClientCore.Instance() == null || loginProxy == null || loginProxy.LoginUserInfo == null)
            {
                return;
            }

            //2.获取基础数据：主播信息
            Calabash.Business.Score.Model.Anchor anchor = new Calabash.Business.Score.Model.Anchor(new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName), loginProxy.LoginUserInfo.UserId).Rename(loginProxy.LoginUserInfo.UserName);
            anchor.LastSignInStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp();//case:10278修改
            if (anchor == null)
            { return; }


            //3.获取基础数据：每日清零定时器信息
            DateTime cutoffTime = CalabashTools.DateTimeBLL.GetDateTimeByString(Settings.Instance("settings.ini").FindSignInCutoffTime());
            // Same seconds-after-midnight value as the other overload, e.g. 23:00:00 gives 82800.
            int zerotimerPoint = (cutoffTime.Hour * 60 * 60 + cutoffTime.Minute * 60 + cutoffTime.Second);

            //4.操作插件ipc config发送账户变更消息
            Calabash.Business.Score.Command.Args.UserChangedFactor factor = new Calabash.Business.Score.Command.Args.UserChangedFactor()
            {
                //1.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidSuffix(),
                //2.基础数据
                Anchor = anchor,
                //3.非全携带数据
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp(),
                CutoffTime = CalabashTools.DateTimeBLL.ConvertDateTimeInt(cutoffTime),
                ZeroPointSeekSecond = zerotimerPoint,
                Token = token
            };

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.UserChangedFactor>.ConvertJson(factor);
            scoreCacheStorage.Add(json, null);
        }

        /// <summary>
        /// Requests sign-in score management data for the room; index defaults to 1 and is copied
        /// unchanged into the request's index field.
        /// </summary>
        internal static void SendSignInManagement(Distribute.ClientProxy clientProxy, Model.Storage.ScoreCacheStorage scoreCacheStorage, int index = 1)
        {
            if (scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            // Construction is delegated to GetSignInScoreManagement so the request shape is
            // defined in one place and shared with any other caller.
            Calabash.Business.Score.Request.SignInManagementRequest request = SignInIpcBLL.GetSignInScoreManagement(clientProxy, index);

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(request);
            string requestJson = CalabashTools.SerializeJson<Calabash.Business.Score.Request.SignInManagementRequest>.ConvertJson(request);
            scoreCacheStorage.Add(requestJson, null);
        }

        /// <summary>
        /// Searches sign-in data by fan name; GetSignInSearch creates the fan with an empty id, so
        /// the name is the only thing identifying the fan.
        /// </summary>
        internal static void SendSignInSearch(Distribute.ClientProxy clientProxy, string fansName, Model.Storage.ScoreCacheStorage scoreCahceStorage)
        {
            if (clientProxy == null || scoreCahceStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }
            Calabash.Business.Score.Request.SignInSearchRequest request = SignInIpcBLL.GetSignInSearch(clientProxy, fansName);

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(request);

            string requestJson = CalabashTools.SerializeJson<Calabash.Business.Score.Request.SignInSearchRequest>.ConvertJson(request);
            scoreCahceStorage.Add(requestJson, null);
        }

        /// <summary>
        /// The heartbeat carries no room data, only plugin id, business id and time, so no
        /// ClientProxy is needed for it.
        /// </summary>
        internal static void SendHeartbeat(Model.Storage.ScoreCacheStorage scoreCacheStorage)
        {
            if (scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            Calabash.Business.Score.Request.Heartbeat request = SignInIpcBLL.GetSignInHeartbeat();

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(request);

            string requestJson = CalabashTools.SerializeJson<Calabash.Business.Score.Request.Heartbeat>.ConvertJson(request);
            scoreCacheStorage.Add(requestJson, null);
        }
        #endregion

        #region 签到插入
        /// <summary>
        /// Announces this plugin's id; like import and export, it is only sent and never added to
        /// the score cache.
        /// </summary>
        internal static void SendPluginId()
        {
            if (IPCClientCore.Instance() == null)
            {
                return;
            }

            // The business id comes from GetGuidPrefix, the same helper the Get* builders use.
            Calabash.Business.Score.Request.PluginsIdRequest factor = new Calabash.Business.Score.Request.PluginsIdRequest()
            {
                PluginId = Conf.DanmuConfig.ID,

                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //针对性
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp(),

            };

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            //查询不使用本地缓存
            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Request.PluginsIdRequest>.ConvertJson(factor);

        }
        /// <summary>
        /// Queries one fan's score; GetSignInQuery reads ClientProxy again on its own, and
        /// intervalTime and userRole are passed through unchanged.
        /// </summary>
        internal static void SendSignInQuery(string fansId, string fansName, int intervalTime, int userRole)
        {

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            Model.Storage.ScoreCacheStorage scoreCacheStorage = Model.Storage.ScoreCacheStorage.Instance();
            if (clientProxy == null || scoreCacheStorage == null || IPCClientCore.Instance() == null)
            {
                return;
            }

            // The factor carries the fan built from fansId, renamed to fansName and given
            // userRole, plus the current room key and second stamp.
            Calabash.Business.Score.Command.Args.ScoreQueryFactor factor = SignInIpcBLL.GetSignInQuery(fansId, fansName, intervalTime, userRole);

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Command.Args.ScoreQueryFactor>.ConvertJson(factor);
            scoreCacheStorage.Add(json, null);
        }

        /// <summary>
        /// Requests a score import for the current room; path defaults to empty and both confirm
        /// flags to false, all copied into the request, and a null loginProxy only means no user id
        /// is attached.
        /// </summary>
        internal static void SendScoreImport(CalabashTools.Login.LoginProxy loginProxy, string path = "", bool isConfirm = false, bool isSecondConfirm = false)
        {

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            if (clientProxy == null)
            {
                return;
            }

            Calabash.Business.Score.Request.ScoreImportRequest factor = SignInIpcBLL.GetScoreImportRequest(loginProxy, path, isConfirm, isSecondConfirm);

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            //查询不使用本地缓存
            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Request.ScoreImportRequest>.ConvertJson(factor);
        }

        /// <summary>
        /// Requests a score export for the current room; it takes no arguments because the room
        /// comes from ClientProxy and the rest is generated.
        /// </summary>
        internal static void SendScoreExport()
        {
            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            if (clientProxy == null)
            {
                return;
            }

            Calabash.Business.Score.Request.ScoreExportRequest factor = SignInIpcBLL.GetScoreExportRequest();

            if (IPCClientCore.Instance().client != null)
                IPCClientCore.Instance().client.SendMessage(factor);

            string json = CalabashTools.SerializeJson<Calabash.Business.Score.Request.ScoreExportRequest>.ConvertJson(factor);
        }
        #endregion

        #region 签到类
        /// <summary>
        /// Returns null for a null proxy; otherwise a request keyed by the proxy's platform id and
        /// room name, carrying the given index.
        /// </summary>
        internal static Calabash.Business.Score.Request.SignInManagementRequest GetSignInScoreManagement(Distribute.ClientProxy clientProxy, int index)
        {
            if (clientProxy == null)
            { return null; }

            Calabash.Business.Score.Request.SignInManagementRequest request = new Calabash.Business.Score.Request.SignInManagementRequest()
            {
                //1.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //2.基础数据
                UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                //3.非全携带数据
                index = index,
            };

            return request;
        }


        /// <summary>
        /// The fan is created with an empty id and then given fansName; SecondStamp records when
        /// the request was submitted to the queue.
        /// </summary>
        internal static Calabash.Business.Score.Request.SignInSearchRequest GetSignInSearch(Distribute.ClientProxy clientProxy, string fansName)
        {
            if (clientProxy == null)
            { return null; }

            Calabash.Business.Score.Request.SignInSearchRequest request = new Calabash.Business.Score.Request.SignInSearchRequest()
            {
                //1.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //2.基础数据
                UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                //3.非全携带数据
                fans = new Calabash.Business.Score.Model.Fans(string.Empty).Rename(fansName),
                //提交到队列时间
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp()
            };

            return request;
        }

        /// <summary>
        /// Never returns null and needs no proxy: only plugin id, a prefix business id and the
        /// current second are set.
        /// </summary>
        internal static Calabash.Business.Score.Request.Heartbeat GetSignInHeartbeat()
        {
            Calabash.Business.Score.Request.Heartbeat factor = new Calabash.Business.Score.Request.Heartbeat()
            {
                //1.通用协议
                PluginId = Conf.DanmuConfig.ID,
                //2.标记针对性
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //3.提交到队列时间
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp()
            };

            return factor;
        }

        /// <summary>
        /// Reads ClientProxy itself and returns null when it is missing; the fan object is built by
        /// chaining Rename and ReUserRole onto a Fans created from fansId.
        /// </summary>
        internal static Calabash.Business.Score.Command.Args.ScoreQueryFactor GetSignInQuery(string fansId, string fansName, int intervalTime, int userRole)
        {

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            if (clientProxy == null)
            {
                return null;
            }

            Calabash.Business.Score.Command.Args.ScoreQueryFactor factor = new Calabash.Business.Score.Command.Args.ScoreQueryFactor
            {
                //2.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //3.基础数据
                UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                Fans = new Calabash.Business.Score.Model.Fans(fansId).Rename(fansName).ReUserRole(userRole),
                //4.非全携带数据
                IntervalTime = intervalTime,
                //5.提交到队列时间
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp()
            };

            return factor;
        }

        /// <summary>
        /// Returns null without a ClientProxy; otherwise a room-scoped export request stamped with
        /// the current second.
        /// </summary>
        internal static Calabash.Business.Score.Request.ScoreExportRequest GetScoreExportRequest()
        {

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            if (clientProxy == null)
            {
                return null;
            }

            Calabash.Business.Score.Request.ScoreExportRequest request = new Calabash.Business.Score.Request.ScoreExportRequest()
            {
                //2.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //3.基础数据
                UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                //5.提交到队列时间
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp()
            };

            return request;
        }

        /// <summary>
        /// Returns null without a ClientProxy; path and confirm flags are copied as given.
        /// </summary>
        internal static Calabash.Business.Score.Request.ScoreImportRequest GetScoreImportRequest(CalabashTools.Login.LoginProxy loginProxy, string path = "", bool isConfirm = false, bool isSecondConfirm = false)
        {

            Distribute.ClientProxy clientProxy = Distribute.ClientProxy.Instance();
            if (clientProxy == null)
            {
                return null;
            }

            Calabash.Business.Score.Request.ScoreImportRequest factor = new Calabash.Business.Score.Request.ScoreImportRequest()
            {
                //2.通用协议
                PluginId = Conf.DanmuConfig.ID,
                BusinessId = CalabashTools.GuidBLL.GetGuidPrefix(),
                //3.基础数据
                UniqueRoom = new Calabash.Tools.Model.Protocol.UniqueRoom(clientProxy.PlatformId, clientProxy.RoomName),
                //6.提交到队列时间
                SecondStamp = CalabashTools.DateTimeBLL.CurrentSecondStamp(),
                //4.非全携带数据
                Path = path,
                IsConfirm = isConfirm,
                IsSecondConfirm = isSecondConfirm,
            };
            //5.UserID非必须
            if (loginProxy != null && loginProxy.LoginUserInfo != null)
            {
                // The user id is optional: it is set only when loginProxy and its LoginUserInfo
                // are both present, after the rest of the request is filled.
                factor.UserId = loginProxy.LoginUserInfo.UserId;
            }

            return factor;
        }
        #endregion

        #region 类操作
        /// <summary>
        /// Reads the sign-in switch, the streak bonus switch and the streak list from settings;
        /// when the sign-in switch is off nothing is sent.
        /// </summary>
        internal static void OpenSignIn(Settings settings)
        {
            if (settings == null)
            { return; }

            // All three values are read before the switch is tested, so the settings are consulted
            // even when sign-in turns out to be off.
            bool isSignInOpen = settings.FindSignInFlag();
            //连续签到开关
            bool isSignInSeries = settings.FindSignInContinueBonusFlag();
            //签到连续签到项目
            string seriesSignInList = settings.FindSignInContinueBonus();

            if (isSignInOpen)
            {
                //判断签到模块是否启动
                if (CalabashTools.SysCtrl.IsProcessRunning("AccountFramework") == false && CalabashTools.SysCtrl.IsProcessRunning("AccountFramework.vshost") == false)
                {
                    // The sign-in service counts as running if either of the two process names is
                    // found; if neither is, the user is warned and nothing is sent.
                    DialogBLL.Warning("签到服务未启动。如需使用此功能，请重启助手", "警告", true);
                    return;
                }

                //比特积分忽略签到，会存在未初始化
                if (Model.Storage.ScoreStorage.Instance() == null)
                { return; }

                //操作签到插件流程
                SignInIpcBLL.SendSignInFlag(Distribute.ClientProxy.Instance(), Model.Storage.ScoreCacheStorage.Instance());
                // Blocks the calling thread for 50 ms between the flag message and the streak
                // list; the list is sent whether or not the streak switch is on, with
                // isSignInSeries carrying that state.
                Thread.Sleep(50);
                // The room key for the streak list is built from the current ClientProxy's
                // platform id and room name.
                Calabash.Tools.Model.Protocol.UniqueRoom room = new Calabash.Tools.Model.Protocol.UniqueRoom(Distribute.ClientProxy.Instance().PlatformId, Distribute.ClientProxy.Instance().RoomName);
                SignInIpcBLL.SendSeriesSignInList(seriesSignInList, isSignInSeries, room, Model.Storage.ScoreCacheStorage.Instance());
            }
        }
        #endregion

        #region Broadcast类
        /// <summary>
        /// Converts a management response into the local score list by serializing
        /// resp.SignInScoreManagement to JSON and parsing it back as ScoreElementList, so fields
        /// are matched by their JSON names; a null response returns a new empty list instead of
        /// null.
        /// </summary>
        internal static DanmuPro.Model.SignInSettingModel.ScoreSetting.ScoreElementList GetSignInScoreElementList(Calabash.Business.Score.Response.SignInManagementResponse resp)
        {
            Model.SignInSettingModel.ScoreSetting.ScoreElementList element = new Model.SignInSettingModel.ScoreSetting.ScoreElementList();
            if (resp == null)
            { return element; }

            element = CalabashTools.SerializeJson<Model.SignInSettingModel.ScoreSetting.ScoreElementList>.Instance(CalabashTools.SerializeJson<Calabash.Business.Score.Model.SignInScoreManagement>.ConvertJson(resp.SignInScoreManagement));

            return element;
        }
        /// <summary>
        /// Same JSON round trip for a search response, using its signInScoreManagementCell and
        /// serializing it through the SignInScoreManagement type; a null response again returns an
        /// empty list.
        /// </summary>
        internal static DanmuPro.Model.SignInSettingModel.ScoreSetting.ScoreElementList GetSignInScoreElementListSearch(Calabash.Business.Score.Response.SignInSearchResponse resp)
        {
            Model.SignInSettingModel.ScoreSetting.ScoreElementList element = new Model.SignInSettingModel.ScoreSetting.ScoreElementList();
            if (resp == null)
            { return element; }

            element = CalabashTools.SerializeJson<Model.SignInSettingModel.ScoreSetting.ScoreElementList>.Instance(CalabashTools.SerializeJson<Calabash.Business.Score.Model.SignInScoreManagement>.ConvertJson(resp.signInScoreManagementCell));

            return element;
        }
        #endregion
    }
}
