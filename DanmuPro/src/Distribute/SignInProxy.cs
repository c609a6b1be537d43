/*
 * Relays score events from the shared ScoreStorage to its own subscribers as SignInItem objects.
 * The single instance hooks both storage events in its constructor, so the subscriptions are made
 * once per process. Detail items pass through unchanged. Score query responses are turned into a
 * chat message stating the total score and the query interval read from settings.
 */
using System;
using System.Windows;
using DanmuPro.OtherModule.SignIn;
using DanmuPro.Model.Storage;
using DanmuPro.Model;
using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.OtherModule;
using Calabash.Business.Score.Response;
using Calabash.Business.Score.Model;
using Calabash.Platform.Model;
using Calabash.Business.Score.Request;

namespace DanmuPro.Distribute
{
    class SignInProxy
    {
        static SignInProxy _signInProxy;
        Settings _settings;
        /// <summary>
        /// 上层订阅此事件
        /// </summary>
        public event SignInProxy.SendScoreDetail OnSendScoreDetail;
        /// <summary>
        /// 上层订阅此事件
        /// </summary>
        public event SignInProxy.SendScoreQuery OnSendScoreQuery;
        private SignInProxy()
        {
            InitTranSport();
        }

        /// <summary>
        /// Creates the instance on first call and returns the same object afterwards; with the
        /// constructor private, the storage handlers cannot be attached twice.
        /// </summary>
        internal static SignInProxy Instance()
        {
            if (_signInProxy == null)
            {
                _signInProxy = new SignInProxy();
            }

            return _signInProxy;
        }

        /// <summary>
        /// 初始化传输
        /// </summary>
        void InitTranSport()
        {
            // Without storage nothing is subscribed and _settings stays null, so the query handler
            // would return early anyway.
            if (ScoreStorage.Instance() == null)
                return;

            ScoreStorage.Instance().OnSendScoreDetailStorage += new ScoreStorage.SendScoreDetailStorage(OnSendScoreDetailStorage);
            ScoreStorage.Instance().OnSendScoreQuery += new ScoreStorage.SendScoreQuery(SignInProxy_OnSendScoreQuery);

            _settings = Settings.Instance(@"settings.ini");
        }

        void SignInProxy_OnSendScoreQuery(ScoreQueryResponse resp)
        {
            if (resp == null || OnSendScoreQuery == null || _settings == null)
                return;

            // The interval is only written into the message text; nothing here enforces it.
            int queryInterval = _settings.FindSignInQueryInterval();
            string userId = CalabashTools.Encrypt.TEXT(resp.ScoreAccount.Fans.Name);
            // The cast to ScoreImp throws InvalidCastException if TotalScore holds another type,
            // and the fan's name fills both Name and NickName.
            SignInChatMessage signInChatMessage = new SignInChatMessage() { Text = String.Format(@"当前拥有{0}积分,可在{1}分钟后再次查询", ((ScoreImp)resp.ScoreAccount.TotalScore).Value, queryInterval), FromUser = new User() { Name = userId, NickName = userId, Role = (UserRole)resp.ScoreAccount.Fans.UserRole } };
            SignInItem item = new SignInItem() { SignInDanmu = signInChatMessage };

            OnSendScoreQuery(item);

        }

        void OnSendScoreDetailStorage(SignInItem item)
        {
            if (item == null || OnSendScoreDetail == null)
                return;

            OnSendScoreDetail(item);
        }

        public delegate void SendScoreDetail(SignInItem item);
        public delegate void SendScoreQuery(SignInItem item);
    }
}
