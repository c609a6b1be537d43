// VIP packages of the signed-in user, asked of the authority server (a host; with no answer the user has no package).
using DanmuPro.Conf;
using IdentityModel.Client;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace DanmuPro.Vip
{
    /// <summary>
    /// One shared instance holds the HTTP client, bearer token and cookie jar for every caller.
    /// </summary>
    public class AuthorityService
    {
        private static AuthorityService authorityService;
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly HttpClient client;

        private AuthorityService()
        {
            client = new HttpClient(new HttpClientHandler() { CookieContainer = cookies });
            // An answer slower than 10 seconds fails the request, and Request then returns null.
            client.Timeout = new TimeSpan(0, 0, 10);
            // This setting is process-wide, so it applies to every connection the app opens, not
            // only to this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public static AuthorityService Instance()
        {
            if (authorityService == null)
                authorityService = new AuthorityService();

            return authorityService;
        }

        public void UpdateToken(string token)
        {
            // The token stays on the shared client for every later request until the next call
            // replaces it.
            client.SetBearerToken(token);
        }

        /// <summary>Cookies of the store page, sent with the next requests.</summary>
        public void AddCookie(Cookie cookie)
        {
            cookies.Add(cookie);
        }

        /// <summary>The reading-aloud and sending features are paid on every platform.</summary>
        public bool IsChargePlatform(string platformId)
        {
            return true;
        }

        /// <summary>The user's packages; null when the server gives no valid answer.</summary>
        public List<Authority> GetAuthorities(string userId)
        {
            // A null userId is sent as an empty value. Other ids are escaped, so "a b" goes out as
            // "a%20b".
            JToken data = Request(DanmuConfig.BELRANO_AUTHORITY_MYAUTHORITY + "?userId=" + Uri.EscapeDataString(userId ?? ""));
            if (data == null)
                return null;
            try
            {
                var list = new List<Authority>();
                // A non-array answer, or any item missing a field, throws here and gives null
                // instead of a partial list. An empty array gives an empty list, which callers can
                // tell apart from null.
                foreach (JToken item in (JArray)data)
                {
                    // PackageType is left at 0 here.
                    list.Add(new Authority() { Id = (string)item["id"], ExpiredDate = (DateTime)item["expiredDate"] });
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Asks the server to recount the packages after a purchase.</summary>
        public void RefreshAuthority()
        {
            // The answer is discarded, so a failed refresh goes unnoticed.
            Request(DanmuConfig.BELRANO_AUTHORITY_REFRESH);
        }

        /// <summary>The server's heartbeat answer; empty when there is none.</summary>
        public string KeepAlive()
        {
            JToken data = Request(DanmuConfig.BELRANO_AUTHORITY_KEEPALIVE);
            return data == null ? string.Empty : data.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>The speech keys of the reading package ("api", "secret"); null when the server gives none.</summary>
        public Dictionary<string, string> GetReadTTSInfo(string userId)
        {
            JToken data = Request(DanmuConfig.BELRANO_AUTHORITY_BAIDUTTS + "?userId=" + Uri.EscapeDataString(userId ?? ""));
            // An answer that is not an object, such as an array, counts as none.
            if (data == null || data.Type != JTokenType.Object)
                return null;
            var dict = new Dictionary<string, string>();
            foreach (JProperty p in ((JObject)data).Properties())
            {
                // A JSON null value is stored as a null string.
                dict[p.Name] = (string)p.Value;
            }
            return dict;
        }

        /// <summary>GET url; the "data" of a {success, data} answer, or null.</summary>
        private JToken Request(string url)
        {
            try
            {
                HttpResponseMessage response = client.GetAsync(url).Result;
                if (!response.IsSuccessStatusCode)
                    return null;
                JObject json = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                // A missing or non-boolean "success" throws and is caught below, so it gives null
                // just as false does.
                if (!(bool)json["success"])
                    return null;
                // An answer without a "data" key yields the whole object instead.
                return json["data"] ?? json;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
