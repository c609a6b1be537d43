/*
 * Keeps one lazily created instance that sets up score storage, the score centre, a command
 * middleman and a log handler when it is first requested. Start hands control to Host.Run with the
 * configured port memory name. Incoming text is parsed into an IRequest and passed, with its
 * client, to subscribers of OnReceiveMessage. Blank text or a null parse result raises no event.
 * Exceptions from parsing or from a subscriber are written to the console in red and are not
 * rethrown.
 */
using System;

using Calabash.Transport.Interface;
using Calabash.AccountCentre.Conf;
using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Command;
using Calabash.AccountCentre.Storage;
using Calabash.AccountCentre.Log;
using CalabashTools;

namespace Calabash.AccountCentre
{
    internal class AccountCentrer
    {
        private static AccountCentrer _instance;
        private ScoreStorage _storage;
        private LogHandler _logHandler;
        /// <summary>
        /// Each instance draws its port once, from the 30000 to 65535 range passed to
        /// RandomUsableIPPort.
        /// </summary>
        private Int32 _port = CalabashTools.Network.RandomUsableIPPort(30000, 65535);
        private AccountCentrer()
        {
            if (_storage == null) {
                _storage = ScoreStorage.Instance();
            }
            if (this.ScoreCentre == null)
            {
                this.ScoreCentre = ScoreCentre.Instance();
            }
            if (this.Middleman == null) {
                this.Middleman = new CommandMiddleman();
            }
            if (_logHandler == null) {
                _logHandler = new LogHandler();
            }
        }
        #region ReceiveHandler
        internal delegate void ReceiveMessageHandler(IClient client, IRequest request);
        #endregion
        #region 对外方法
        /// <summary>
        /// The first call builds the instance and later calls return that same object, so the
        /// constructor's setup runs only once.
        /// </summary>
        internal static AccountCentrer Instance()
        {
            if (_instance == null)
            {
                _instance = new AccountCentrer();
            }
            return _instance;
        }
        /// <summary>
        /// 启动
        /// </summary>
        internal void Start()
        {
            Host.Run(FrameworkConfig.PORT_MEMORY_NAME);
        }
        /// <summary>
        /// 客户端连接断开事件
        /// </summary>
        internal void OnClientDisconnect()
        {
        }
        /// <summary>
        /// 显示信息提示
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        internal void ShowMessageTip(string title, string msg)
        {
        } 
        #endregion
        #region 私有方法 
        private void ReceiveNotify(String notify)
        {
            ConsoleBLL.LogInfo(notify);
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="msg"></param>
        private void ReceiveMessage(IClient client, String msg)
        {
            // Null or empty text is dropped before parsing, so subscribers never receive an empty
            // message.
            if (String.IsNullOrEmpty(msg)) {
                return;
            }
            try
            {
                IRequest cmdRequest = FrameworkBLL.ParseCommandRequest(msg);
                // A null parse result is ignored, so subscribers only ever receive a non-null
                // request.
                if (cmdRequest == null) { return; }
                // The event is copied to a local first, so removing a subscriber between the null
                // check and the call cannot make the invocation fail.
                ReceiveMessageHandler handler = OnReceiveMessage;
                if (handler != null) {
                    handler(client, cmdRequest);
                } 
            }
            catch (Exception ex)
            {
                // Failures in parsing or in any subscriber stop here, so one bad message does not
                // escape ReceiveMessage.
                ConsoleBLL.WriteLine(ex, ConsoleColor.Red);
            }
        }
        #endregion    

        #region 属性
        internal ScoreCentre ScoreCentre { get; set; }

        /// <summary>
        /// 中间交换命令
        /// </summary>
        internal Calabash.Business.Score.Command.CommandMiddleman Middleman { get; set; }

        internal event ReceiveMessageHandler OnReceiveMessage;

        #endregion
    }
}
