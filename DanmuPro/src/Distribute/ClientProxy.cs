// The app's link to the comment feed (Daemon) and to GameCapture; hands each message to the displays.
using Calabash.Platform.Model;
using Calabash.Protocol.Common;
using Calabash.Protocol.Daemon;
using Calabash.Protocol.GameCapture;
using Calabash.Protocol.GameCapture.PluginDTO;
using Calabash.Transport.Client;
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.Distribute
{
    /// <summary>
    /// Singleton client of the two local services. The Daemon (a host) chooses and connects the
    /// live room and sends its comments; each batch is raised as OnMessage, which MainWindow
    /// pushes into DanmuPool for the displays. GameCapture gets the in-game blocks and comments;
    /// its block confirmations come back as OnCaptureResp.
    /// </summary>
    public class ClientProxy
    {
        /// <summary>Names under which the services publish their ports.</summary>
        private const string DAEMON_MEMORY_NAME = "Calabash.Business.Daemon";
        private const string GAMECAPTURE_MEMORY_NAME = "Calabash.Business.GameCapture";

        public delegate void OnCheckCookiesCallback(string userName, Dictionary<string, string> userCookies);
        public delegate void OnSendUserDanmuDetailCallback(List<DetailItem> details);

        private static ClientProxy _clientProxy;
        private readonly string _typeFullName;
        private readonly object _lock = new object();
        private ITransportClient<IDaemonReqMessage, IDaemonRespMessage> _daemonClient;
        private ITransportClient<IGameCaptureReqMessage, IGameCaptureRespMessage> _captureClient;
        private Action<bool> _selectRoomCallback;
        private OnCheckCookiesCallback _checkCookiesCallback;
        private readonly Dictionary<string, Action<string, string>> _sendChatCallbacks = new Dictionary<string, Action<string, string>>();
        private readonly Queue<OnSendUserDanmuDetailCallback> _detailCallbacks = new Queue<OnSendUserDanmuDetailCallback>();
        private readonly HashSet<string> _speakers = new HashSet<string>();
        private bool _daemonClosed;
        private string _reqPlatformId;
        private string _reqRoomName;
        private string _connectPlatformId;
        private string _connectRoomName;

        public event System.EventHandler<DanmuMessageEventArgs> OnMessage;
        public event System.EventHandler<StringMessageEventArgs> OnReport;
        public event System.EventHandler<StringMessageEventArgs> OnError;
        internal event System.EventHandler<CaptureRespEventArgs> OnCaptureResp;
        public event OnSendUserDanmuDetailCallback OnSendUserDanmuDetailEvent;

        public static ClientProxy Instance()
        {
            if (_clientProxy == null)
            {
                _clientProxy = new ClientProxy();
            }
            return _clientProxy;
        }

        private ClientProxy()
        {
            _typeFullName = GetType().FullName;
            PlatformId = string.Empty;
            RoomName = string.Empty;
            // The Daemon link opens with the singleton. GameCapture connects only when first used.
            ConnectDaemon();
        }

        #region 平台属性
        /// <summary>True while the Daemon is connected (set by its welcome).</summary>
        public bool IsServiceStart { get; private set; }
        /// <summary>True once the Daemon has accepted the chosen platform and room.</summary>
        public bool IsSelectRoomSuccess { get; private set; }
        /// <summary>True when the platform account's cookies were last confirmed as a login.</summary>
        public bool IsLogin { get; private set; }
        public string PlatformId { get; private set; }
        public string RoomName { get; private set; }
        public string PlatformWebURL { get; private set; }
        public bool PlatformCanSendDanmu { get; private set; }
        public bool IsChatTitleWithLevel { get; private set; }
        public bool IsGiftTitleWithLevel { get; private set; }
        public bool IsJoinTitleWithLevel { get; private set; }
        public bool IsFollowTitleWithLevel { get; private set; }
        public Currency DefaultCurrency { get; private set; }
        public List<UserGrade> PlatformGradeList { get; private set; }
        public List<DisplayProperty> PlatformPropertyList { get; private set; }
        public List<Face> PlatformFaceList { get; private set; }
        public List<Gift> PlatformGiftList { get; private set; }
        public List<Gift> RoomGiftList { get; private set; }
        public List<Calabash.Platform.Model.Action> JoinActionList { get; private set; }
        public List<Calabash.Platform.Model.Action> JoinTransportList { get; private set; }
        /// <summary>Platform currency to RMB, loaded by the room choice.</summary>
        public ExRateModel ExRate { get; set; }
        /// <summary>Totals of the connected room since it was connected.</summary>
        internal DanmuTotalInfo DanmuInfo { get; private set; }
        #endregion

        #region Daemon
        private void ConnectDaemon()
        {
            var client = ClientHelper.GetClient<IDaemonReqMessage, IDaemonRespMessage>(DAEMON_MEMORY_NAME);
            client.OnClosed += (s, e) =>
            {
                // Only the current client may mark the Daemon closed. Each reconnect makes a new
                // client, so a late close from a replaced one would otherwise flag the new link as
                // closed.
                if (_daemonClient != client)
                    return;
                _daemonClosed = true;
                IsServiceStart = false;
                Log.Logger.Instance().LogDaemonWarning("Daemon connection closed", _typeFullName, "ConnectDaemon");
            };
            client.AddCommonHandler<WelcomeResp>(x => IsServiceStart = true);
            client.AddHandler<PlatformPropertyResp>(OnPlatformPropertyResp);
            client.AddHandler<DanmuResp>(OnDanmuResp);
            client.AddHandler<ReportResp>(x => OnReportMessage(x.message));
            client.AddHandler<ErrorResp>(x => OnError?.Invoke(this, new StringMessageEventArgs(x.message)));
            client.AddHandler<CheckCookiesResp>(OnCheckCookiesResp);
            client.AddHandler<SendChatResp>(OnSendChatResp);
            client.AddHandler<UserDanmuDetailResp>(OnUserDanmuDetailResp);
            // The client is stored and the flag cleared before Connect. A service that is not up
            // closes the client at once, and that close must match _daemonClient to set
            // _daemonClosed.
            _daemonClient = client;
            _daemonClosed = false;
            client.Connect();
        }

        private void SendDaemon(IDaemonReqMessage message)
        {
            // A closed Daemon client is replaced before sending, so every request goes through a
            // fresh link.
            if (_daemonClosed)
            {
                // A closed client cannot be reopened: a new one is made for the next request.
                ConnectDaemon();
            }
            _daemonClient.SendMessage(message);
        }

        /// <summary>
        /// Asks the Daemon for the platform's properties of the room; callback gets whether the
        /// platform and room were accepted.
        /// </summary>
        public void ReqPlatformProperty(string platformId, string roomName, Action<bool> callback)
        {
            // The callback and requested room are shared with the response handler, so they are
            // set under the lock.
            lock (_lock)
            {
                _selectRoomCallback = callback;
                _reqPlatformId = platformId;
                _reqRoomName = roomName;
            }
            // Cleared before sending, so a stale true is not seen while the answer is pending.
            IsSelectRoomSuccess = false;
            SendDaemon(new PlatformPropertyReq() { platformId = platformId, roomName = roomName });
            // A send that leaves the client closed gets no answer, so the pending callback is
            // answered with false here instead.
            if (_daemonClosed)
            {
                TakeSelectRoomCallback()?.Invoke(false);
            }
        }

        /// <summary>
        /// Clearing the field makes each room-choice callback run at most once, whichever of the
        /// response or the closed path takes it first.
        /// </summary>
        private Action<bool> TakeSelectRoomCallback()
        {
            lock (_lock)
            {
                Action<bool> callback = _selectRoomCallback;
                _selectRoomCallback = null;
                return callback;
            }
        }

        private void OnPlatformPropertyResp(PlatformPropertyResp resp)
        {
            if (resp.success)
            {
                // Platform and room are taken from the latest request, since that is what this
                // answer is paired with.
                PlatformId = _reqPlatformId;
                RoomName = _reqRoomName;
                PlatformWebURL = resp.platformWebURL;
                PlatformCanSendDanmu = resp.canSendDanmu;
                IsChatTitleWithLevel = resp.isChatTitleWithLevel;
                IsGiftTitleWithLevel = resp.isGiftTitleWithLevel;
                IsJoinTitleWithLevel = resp.isJoinTitleWithLevel;
                IsFollowTitleWithLevel = resp.isFollowTitleWithLevel;
                DefaultCurrency = resp.defaultCurrency;
                PlatformGradeList = resp.grades;
                PlatformPropertyList = resp.properties;
                PlatformFaceList = resp.faces;
                PlatformGiftList = resp.platformGifts;
                RoomGiftList = resp.roomGifts;
                JoinActionList = resp.joinActions;
                JoinTransportList = resp.joinTransports;
            }
            // A failed answer sets this false but leaves the previous platform properties in
            // place.
            IsSelectRoomSuccess = resp.success;
            Log.Logger.Instance().LogDaemonInfo("PlatformPropertyResp success=" + resp.success, _typeFullName, "OnPlatformPropertyResp");
            TakeSelectRoomCallback()?.Invoke(resp.success);
        }

        /// <summary>Starts receiving the room's comments (roomName may be the platform's room address).</summary>
        public void ConnectRoom(string platformId, string roomName)
        {
            _connectPlatformId = platformId;
            _connectRoomName = roomName;
            lock (_lock)
            {
                // Totals and speakers start over for each connected room. The lock guards them
                // against CountDanmu running from the response handler.
                DanmuInfo = new DanmuTotalInfo();
                _speakers.Clear();
            }
            SendDaemon(new ConnectRoomReq() { platformId = platformId, roomName = roomName });
        }

        public void RestartRoom()
        {
            // Restart needs a room from ConnectRoom. CloseRoom clears it, so after a close this
            // does nothing.
            if (string.IsNullOrEmpty(_connectPlatformId))
            {
                return;
            }
            // Close comes before connect, so the Daemon does not end up holding the room twice.
            SendDaemon(new CloseRoomReq());
            SendDaemon(new ConnectRoomReq() { platformId = _connectPlatformId, roomName = _connectRoomName });
        }

        public void CloseRoom()
        {
            // Clearing the connected room stops RestartRoom from reopening it.
            IsSelectRoomSuccess = false;
            _connectPlatformId = null;
            _connectRoomName = null;
            SendDaemon(new CloseRoomReq());
        }

        /// <summary>Closes both service clients when the app exits.</summary>
        public void CloseClient()
        {
            _daemonClient?.Close();
            _captureClient?.Close();
        }

        /// <summary>A batch of the room's comments: counted, then raised in the order received.</summary>
        private void OnDanmuResp(DanmuResp resp)
        {
            var danmus = new List<Danmu>();
            danmus.AddRange(resp.chats);
            danmus.AddRange(resp.gifts);
            danmus.AddRange(resp.joins);
            danmus.AddRange(resp.follows);
            danmus.AddRange(resp.notices);
            // Null entries are dropped. OrderBy is stable, so items with the same RecvTime keep
            // the order chats, gifts, joins, follows, notices.
            danmus = danmus.Where(x => x != null).OrderBy(x => x.RecvTime).ToList();
            // Counted before raising, so handlers of OnMessage already see the totals including
            // this batch.
            CountDanmu(resp);
            OnMessage?.Invoke(this, new DanmuMessageEventArgs(danmus));
        }

        private void CountDanmu(DanmuResp resp)
        {
            // Free gifts add nothing, and neither do gifts without a price in DefaultCurrency.
            // Example: price 0.1 and ActualCount 10 add 1.0.
            decimal giftValue = 0;
            foreach (SendGiftMessage gift in resp.gifts)
            {
                if (gift == null || gift.IsFree)
                    continue;
                Gift g = GiftBLL.GetGiftById(gift.GiftId);
                if (g == null || g.Prices == null || DefaultCurrency == null)
                    continue;
                Money price = g.Prices.FirstOrDefault(m => m.Current != null && m.Current.Name == DefaultCurrency.Name);
                if (price != null)
                    giftValue += price.Value * gift.ActualCount;
            }
            lock (_lock)
            {
                // DanmuInfo is still null when comments arrive before ConnectRoom has ever run.
                if (DanmuInfo == null)
                    DanmuInfo = new DanmuTotalInfo();
                // This counts every entry of the list, null ones included.
                DanmuInfo.ChatMessageTotal += resp.chats.Count;
                foreach (ChatMessage chat in resp.chats)
                {
                    if (chat != null && chat.FromUser != null)
                        _speakers.Add(chat.FromUser.Id ?? chat.FromUser.Name);
                }
                DanmuInfo.UserTotal = _speakers.Count;
                DanmuInfo.GiftScoreTotal += giftValue;
            }
        }

        /// <summary>Shows a line of the app itself on the displays, as a report item.</summary>
        public void OnReportMessage(string message)
        {
            OnReport?.Invoke(this, new StringMessageEventArgs(message));
        }

        /// <summary>Checks the platform account's cookies; callback gets the account name (empty when not logged in).</summary>
        public void CheckCookies(Dictionary<string, string> cookies, OnCheckCookiesCallback callback)
        {
            lock (_lock)
            {
                _checkCookiesCallback = callback;
            }
            // A null cookie set is sent as an empty dictionary.
            SendDaemon(new CheckCookiesReq() { cookies = cookies ?? new Dictionary<string, string>() });
        }

        private void OnCheckCookiesResp(CheckCookiesResp resp)
        {
            // Logged in means the Daemon returned a non-empty user name.
            IsLogin = !string.IsNullOrEmpty(resp.userName);
            OnCheckCookiesCallback callback;
            lock (_lock)
            {
                // The callback is read, not cleared, so every later cookie response also goes to
                // the last one registered.
                callback = _checkCookiesCallback;
            }
            callback?.Invoke(resp.userName, resp.cookies);
        }

        /// <summary>Sends a comment into the room; callback gets requestId and the Daemon's result.</summary>
        public void SendDanum(string content, string requestId, int weight, Action<string, string> callback)
        {
            lock (_lock)
            {
                // Keyed by requestId, so reusing an id before its answer replaces the earlier
                // callback, which then never runs.
                _sendChatCallbacks[requestId] = callback;
            }
            SendDaemon(new SendChatReq() { requestId = requestId, content = content, weight = weight });
        }

        private void OnSendChatResp(SendChatResp resp)
        {
            Action<string, string> callback = null;
            lock (_lock)
            {
                // The callback is removed once answered. A null or unknown requestId reaches no
                // callback.
                if (resp.requestId != null && _sendChatCallbacks.TryGetValue(resp.requestId, out callback))
                {
                    _sendChatCallbacks.Remove(resp.requestId);
                }
            }
            callback?.Invoke(resp.requestId, resp.result);
        }

        /// <summary>Asks for a viewer's totals in the room; the answer goes to callback and OnSendUserDanmuDetailEvent.</summary>
        public void ReqUserDanmuTotalResult(string platformId, string roomName, string userId, string userName, OnSendUserDanmuDetailCallback callback = null)
        {
            lock (_lock)
            {
                // A null callback is queued too, so queue positions keep matching responses, which
                // are paired with requests by order alone.
                _detailCallbacks.Enqueue(callback);
            }
            SendDaemon(new UserDanmuDetailReq() { platformId = platformId, roomName = roomName, userId = userId, userName = userName });
        }

        private void OnUserDanmuDetailResp(UserDanmuDetailResp resp)
        {
            OnSendUserDanmuDetailCallback callback = null;
            lock (_lock)
            {
                // A response with nothing queued still raises OnSendUserDanmuDetailEvent.
                if (_detailCallbacks.Count > 0)
                    callback = _detailCallbacks.Dequeue();
            }
            callback?.Invoke(resp.details);
            OnSendUserDanmuDetailEvent?.Invoke(resp.details);
        }
        #endregion

        #region GameCapture
        private ITransportClient<IGameCaptureReqMessage, IGameCaptureRespMessage> CaptureClient()
        {
            lock (_lock)
            {
                // Made on first use and again after a close. The lock makes concurrent callers
                // share one client.
                if (_captureClient == null)
                {
                    var client = ClientHelper.GetClient<IGameCaptureReqMessage, IGameCaptureRespMessage>(GAMECAPTURE_MEMORY_NAME);
                    client.OnClosed += (s, e) =>
                    {
                        lock (_lock)
                        {
                            // Only the current client is forgotten, so a late close cannot drop a
                            // newer one.
                            if (_captureClient == client)
                                _captureClient = null;
                        }
                    };
                    client.AddHandler<QueryNewResp>(x => OnCaptureResp?.Invoke(this, new CaptureRespEventArgs(x.config)));
                    _captureClient = client;
                    client.Connect();
                    // When GameCapture is not up, the client closed at once: its sends are dropped.
                    return client;
                }
                return _captureClient;
            }
        }

        /// <summary>Asks GameCapture for a new block; its bid comes back through OnCaptureResp.</summary>
        public void SendCaptureNewSetting(BlockSetting blockSetting)
        {
            CaptureClient().SendMessage(new QueryNewReq() { config = blockSetting });
        }

        public void SendCaptureUpdateSetting(BlockSetting blockSetting)
        {
            CaptureClient().SendMessage(new UpdateBlockReq() { config = blockSetting });
        }

        public void SendCaptureDeleteSetting(string blockId)
        {
            CaptureClient().SendMessage(new DeleteBlockReq() { bid = blockId });
        }

        public void SendCapturePosition(string blockId, int left, int top)
        {
            CaptureClient().SendMessage(new ChangeBlockPositionReq() { id = blockId, x = left, y = top });
        }

        public void SendCaptureDanmu(List<SendDanum> list)
        {
            CaptureClient().SendMessage(new SendDanmuReq() { config = list });
        }
        #endregion
    }
}
