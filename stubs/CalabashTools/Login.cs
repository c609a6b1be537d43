// Stands in for CalabashTools.Login (LoginProxy, LoginEventArgs, user/session models) of the maker's CalabashTools library.
// The sign-in server is not part of this program: a plain stand-in that keeps the session the sign-in pages hand over
// (saved as JSON in CachePath) and is anonymous (not logged in) until one does.
using System;
using System.Diagnostics;
using Newtonsoft.Json;

namespace CalabashTools.Login
{
    public class LoginEventArgs : EventArgs
    {
        /// <summary>How long the sign-in took.</summary>
        public long MillisConsuming { get; set; }
        public bool IsLogin { get; set; }
    }

    public class LoginUserInfo
    {
        public string UserId { get; set; } = "";
        public string UserName { get; set; } = "";
        public bool Anonymous { get; set; } = true;
    }

    public class LoginInfo
    {
        public string AccessToken { get; set; }
        public string PCID { get; set; }
    }

    /// <summary>The saved session.</summary>
    public class LoginInfoCache
    {
        public bool anonymous { get; set; } = true;
        public string pcid { get; set; }
        public string login_check { get; set; }
        public string user_id { get; set; }
        public string user_name { get; set; }
    }

    public class LoginProxy
    {
        /// <summary>This machine's id.</summary>
        public string Guid { get; set; }
        /// <summary>File the session is kept in.</summary>
        public string CachePath { get; set; }

        public LoginUserInfo LoginUserInfo { get; private set; } = new LoginUserInfo();
        /// <summary>Null while anonymous.</summary>
        public LoginInfo LoginInfo { get; private set; }
        public LoginInfoCache LoginInfoCache { get; private set; }

        public bool IsLogin
        {
            get { return !LoginUserInfo.Anonymous; }
        }

        public event EventHandler<LoginEventArgs> OnLoginResp;

        /// <summary>Loads the saved session from CachePath; anonymous when there is none.</summary>
        public void Login()
        {
            Apply(SerializeJson<LoginInfoCache>.Instance(FileIO.ReadFromFile(CachePath)));
        }

        /// <summary>Keeps the loaded session (no sign-in server to renew it with).</summary>
        public void Login2()
        {
            if (LoginInfoCache == null) Login();
        }

        /// <summary>Session JSON a sign-in page handed over (user_id, user_name, login_check); kept and saved when it names a user.</summary>
        public bool Login2(string content)
        {
            return Accept(content);
        }

        /// <summary>User data from the sign-in service, in the same shape; true when it names a user.</summary>
        public bool Login3(string userResult)
        {
            return Accept(userResult);
        }

        /// <summary>Sign-in by a code of a sign-in page; the code must be exchanged with the sign-in server, which is not here,
        /// so the state stays as it is and OnLoginResp reports it.</summary>
        public void Login(string code, int loginType)
        {
            var watch = Stopwatch.StartNew();
            Log.Write(string.Format("login by code (type {0}): no sign-in server", loginType), Log.LogType.INFO);
            OnLoginResp?.Invoke(this, new LoginEventArgs { MillisConsuming = watch.ElapsedMilliseconds, IsLogin = IsLogin });
        }

        /// <summary>Signs out: anonymous again, and the saved session says so.</summary>
        public void LoginAnonymous2()
        {
            Apply(null);
            Save();
        }

        private bool Accept(string json)
        {
            LoginInfoCache cache = SerializeJson<LoginInfoCache>.Instance(json);
            if (cache == null || string.IsNullOrEmpty(cache.user_id)) return false;
            cache.anonymous = false;
            Apply(cache);
            Save();
            return true;
        }

        private void Apply(LoginInfoCache cache)
        {
            if (cache == null || cache.anonymous || string.IsNullOrEmpty(cache.user_id))
            {
                cache = new LoginInfoCache { anonymous = true, pcid = Guid };
            }
            if (string.IsNullOrEmpty(cache.pcid)) cache.pcid = Guid;
            LoginInfoCache = cache;
            LoginUserInfo = new LoginUserInfo { Anonymous = cache.anonymous, UserId = cache.user_id ?? "", UserName = cache.user_name ?? "" };
            LoginInfo = cache.anonymous ? null : new LoginInfo { AccessToken = cache.login_check, PCID = cache.pcid };
        }

        private void Save()
        {
            if (!string.IsNullOrEmpty(CachePath)) FileIO.Write2File(CachePath, JsonConvert.SerializeObject(LoginInfoCache));
        }
    }
}
