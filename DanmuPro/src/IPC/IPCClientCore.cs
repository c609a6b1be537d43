/*
 * Sets up a single client that talks to another local process over the channel named by
 * IPCConfig.PORT_MEMORY_NAME, and turns each incoming response type into a C# event on this class.
 * The constructor builds the client and attaches a console logger for welcome messages. Start
 * connects the client and then registers one forwarding handler per response type, each raising
 * the matching event. Callers get the object through Instance, subscribe to the events they need,
 * call Start, and call Close when finished.
 */
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;
using Calabash.Transport.Client;
using DanmuPro.Conf;
using System;

namespace DanmuPro.IPC
{
    /// <summary>
    /// 候场管理进程间通讯
    /// </summary>
    internal class IPCClientCore
    {
        private const string IP = "127.0.0.1";
        /// <summary>
        /// Built by ClientHelper for request and response types from the Score business namespace.
        /// It is internal, so other code in the assembly can send requests through it directly.
        /// </summary>
        internal readonly ITransportClient<IRequest, IResponse> client;

        /// <summary>
        /// Private so that Instance is the only place an object of this class is created. Only
        /// handlers are attached here: connecting is left to Start.
        /// </summary>
        private IPCClientCore()
        {
            client = ClientHelper.GetClient<IRequest, IResponse>(IPCConfig.PORT_MEMORY_NAME);
            client.OnClosed += (s, e) =>
            {
            };

            // Handler for WelcomeResponse that writes the message text to the console. It is added
            // before the forwarding handler for the same type that BindingResponseEvent adds
            // later.
            client.AddHandler<WelcomeResponse>(new Action<WelcomeResponse>(x =>
            {
                Console.WriteLine(x.Message);
            }));
        }

        /// <summary>
        /// 单例（私有构造方法类的唯一实例化方法）
        /// </summary>
        private static IPCClientCore _instance;

        /// <summary>
        /// Lazy creation: the first call builds the client, and every later call returns that same
        /// object. Because of this, event subscriptions and Start/Close all act on one shared
        /// client.
        /// </summary>
        internal static IPCClientCore Instance()
        {
            if (_instance == null)
            {
                _instance = new IPCClientCore();
            }
            return _instance;
        }

        /// <summary>
        /// Each response type has its own delegate and event pair declared below. The delegate's
        /// signature fixes the payload type that subscribers receive.
        /// </summary>
        public delegate void SeriesSignListResponseHandler(SeriesSignListResponse response);

        /// <summary>
        /// 连续签到信息
        /// </summary>
        public event SeriesSignListResponseHandler OnReceiveSeriesSignListResponse;

        public delegate void SignInDateResponseHandler(SignInDateResponse response);

        /// <summary>
        /// 签到日期
        /// </summary>
        public event SignInDateResponseHandler OnReceiveSignInDateResponse;

        public delegate void SignInHeartbeatResponseHandler(SignInHeartbeatResponse response);

        /// <summary>
        /// 签到数据实时心跳返回
        /// </summary>
        public event SignInHeartbeatResponseHandler OnReceiveSignInHeartbeatResponse;

        public delegate void SignInHistoryResponseHandler(SignInHistoryResponse response);

        /// <summary>
        /// 签到历史纪录返回
        /// </summary>
        public event SignInHistoryResponseHandler OnReceiveSignInHistoryResponse;

        public delegate void SignInManagementResponseHandler(SignInManagementResponse response);

        /// <summary>
        /// 签到数据管理返回
        /// </summary>
        public event SignInManagementResponseHandler OnReceiveSignInManagementResponse;

        public delegate void SignInResponseHandler(SignInResponse response);

        /// <summary>
        /// 签到返回
        /// </summary>
        public event SignInResponseHandler OnReceiveSignInResponse;

        public delegate void SignInSearchResponseHandler(SignInSearchResponse response);

        /// <summary>
        /// 签到搜索查询返回
        /// </summary>
        public event SignInSearchResponseHandler OnReceiveSignInSearchResponse;

        public delegate void UserChangedResponseHandler(UserChangedResponse response);

        /// <summary>
        /// 用户发生变化
        /// </summary>
        public event UserChangedResponseHandler OnReceiveUserChangedResponse;

        public delegate void WelcomeResponseHandler(WelcomeResponse response);

        /// <summary>
        /// 欢迎接收消息事件
        /// </summary>
        public event WelcomeResponseHandler OnReceiveWelcomeResponse;

        public delegate void PluginIdHandler(PluginsIdResponse response);

        /// <summary>
        /// 返回插件所属组
        /// </summary>
        public event PluginIdHandler OnReceivePluginId;

        public delegate void SignInQueryResponseHandler(ScoreQueryResponse response);

        /// <summary>
        /// 成绩查询返回
        /// </summary>
        public event SignInQueryResponseHandler OnReceiveSignInQueryResponse;

        public delegate void ScoreImportResponseHandler(ScoreImportResponse response);

        /// <summary>
        /// 成绩单导入返回
        /// </summary>
        public event ScoreImportResponseHandler OnReceiveScoreImportResponse;

        public delegate void ScoreExportResponseHandler(ScoreExportResponse response);

        /// <summary>
        /// 成绩单导出返回
        /// </summary>
        public event ScoreExportResponseHandler OnReceiveScoreExportResponse;

        internal void Start()
        {
            // Opens the connection first. Only after that are the response handlers that raise the
            // events registered.
            client.Connect();
            BindingResponseEvent();
        }

        /// <summary>
        /// 绑定响应事件
        /// </summary>
        private void BindingResponseEvent()
        {
            //欢迎消息
            client.AddHandler<WelcomeResponse>(new Action<WelcomeResponse>(x =>
            {
                // The null-conditional invoke means a response that arrives while no handler is
                // subscribed is dropped without error. The same applies to every event below.
                OnReceiveWelcomeResponse?.Invoke(x);
            }));
            //连续签到信息返回
            client.AddHandler<SeriesSignListResponse>(new Action<SeriesSignListResponse>(x =>
            {
                OnReceiveSeriesSignListResponse?.Invoke(x);
            }));
            //签到日期返回
            client.AddHandler<SignInDateResponse>(new Action<SignInDateResponse>(x =>
            {
                OnReceiveSignInDateResponse?.Invoke(x);
            }));
            //签到数据实时心跳返回
            client.AddHandler<SignInHeartbeatResponse>(new Action<SignInHeartbeatResponse>(x =>
            {
                OnReceiveSignInHeartbeatResponse?.Invoke(x);
            }));
            //签到历史纪录返回
            client.AddHandler<SignInHistoryResponse>(new Action<SignInHistoryResponse>(x =>
            {
                OnReceiveSignInHistoryResponse?.Invoke(x);
            }));
            //签到数据管理返回
            client.AddHandler<SignInManagementResponse>(new Action<SignInManagementResponse>(x =>
            {
                OnReceiveSignInManagementResponse?.Invoke(x);
            }));
            //签到响应
            client.AddHandler<SignInResponse>(new Action<SignInResponse>(x =>
            {
                OnReceiveSignInResponse?.Invoke(x);
            }));
            //签到搜索查询返回
            client.AddHandler<SignInSearchResponse>(new Action<SignInSearchResponse>(x =>
            {
                OnReceiveSignInSearchResponse?.Invoke(x);
            }));
            //用户信息发生变化
            client.AddHandler<UserChangedResponse>(new Action<UserChangedResponse>(x =>
            {
                OnReceiveUserChangedResponse?.Invoke(x);
            }));
            //插件所属组返回
            client.AddHandler<PluginsIdResponse>(new Action<PluginsIdResponse>(x =>
            {
                // PluginsIdResponse is forwarded through OnReceivePluginId, whose delegate is
                // PluginIdHandler. These names do not follow the OnReceive…Response pattern used
                // by the other events.
                OnReceivePluginId?.Invoke(x);
            }));
            //成绩查询返回
            client.AddHandler<ScoreQueryResponse>(new Action<ScoreQueryResponse>(x =>
            {
                // ScoreQueryResponse is raised through OnReceiveSignInQueryResponse, not through
                // an event named after the score type. Subscribers looking for score query results
                // must use this event.
                OnReceiveSignInQueryResponse?.Invoke(x);
            }));
            //成绩单导入返回
            client.AddHandler<ScoreImportResponse>(new Action<ScoreImportResponse>(x =>
            {
                OnReceiveScoreImportResponse?.Invoke(x);

            }));
            //成绩单导出返回
            client.AddHandler<ScoreExportResponse>(new Action<ScoreExportResponse>(x =>
            {
                OnReceiveScoreExportResponse?.Invoke(x);
            }));
        }

        /// <summary>
        /// Closes the shared client. The singleton field keeps the same object, so a later Instance
        /// call returns this closed client rather than a new one.
        /// </summary>
        internal void Close()
        {
            client.Close();
        }
    }
}
