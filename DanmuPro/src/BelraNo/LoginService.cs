/*
 * Handles phone-number login against an OpenID Connect token server, saves the resulting tokens on
 * disk and passes the access token to the shop and authority services. A single, lazily created
 * instance owns one HttpClient. RequestUser and OnLoginSuccess change its bearer token, so every
 * later request from it carries the last token set. The login methods chain through their
 * parameters: RequestSession's session feeds RequestImageCode and RequestMessageCode, and a
 * message code feeds RequestToken. RequestToken and RefreshToken both hand the token JSON to
 * SaveToken, which writes it Base64-encoded for LoadLocalToken to read back. The request methods
 * block on tasks and most report failure by returning text containing "Exception", "StatusCode" or
 * "Error" instead of throwing.
 */
using CalabashIni;
using CalabashTools;
using DanmuPro.Conf;
using IdentityModel.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DanmuPro.BelraNo
{
    public class LoginService
    {
        /// <summary>
        /// Field initializers run before this body, so the debug branch can replace the default
        /// token path with token.Dev.bin. The path must be final before CreateFolder runs, because
        /// CreateFolder uses it. InitCountryies starts a background fetch and returns at once, so
        /// countries is empty until that fetch finishes.
        /// </summary>
        private LoginService()
        {
            if (debug_model)
                TokenFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calabash", "DanmuPro", "token", "token.Dev.bin");
            client = new System.Net.Http.HttpClient();
            // A request that runs past ten seconds surfaces as an exception through .Result, and
            // each method's catch turns it into error text.
            client.Timeout = new TimeSpan(0, 0, 10);
            // Assigning ServicePointManager is process-wide, so this switches every connection in
            // the process to TLS 1.2, not only this client's.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            ReadChannel();
            CreateFolder();
            InitCountryies();
        }

        /// <summary>
        /// The first call creates the instance, which also creates the token folder and starts the
        /// country download; later calls return the same object.
        /// </summary>
        public static LoginService Instance()
        {
            if (loginService == null)
                loginService = new LoginService();

            return loginService;
        }

        private bool debug_model = false;
        private string TokenFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calabash", "DanmuPro", "token", "token.bin");
        private HttpClient client;
        /// <summary>
        /// Filled by the background task in InitCountryies and exposed directly by Countries; it
        /// stays empty when the request fails or returns a non-success status.
        /// </summary>
        private List<Country> countries = new List<Country>();
        private static LoginService loginService;
        /// <summary>
        /// Set once by ReadChannel and sent as ChannelProvider in RequestToken; it stays empty when
        /// the ini file can't be read.
        /// </summary>
        private string channel = "";

        /// <summary>
        /// Reads the provider value from obsplus\info.ini under the roaming AppData folder, with an
        /// empty default. Any exception leaves channel empty and only writes the message to the
        /// console.
        /// </summary>
        private void ReadChannel()
        {
            try
            {
                var iniFile = new IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "obsplus", "info.ini"));
                channel = iniFile.ReadString("Provider", "obsplus", "", "UTF-8");
            }
            catch (Exception ex)
            {
                channel = "";
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Makes sure the token file's folder exists before SaveToken writes to it. Failures are
        /// swallowed, so a later save fails inside SaveToken's own catch instead.
        /// </summary>
        private void CreateFolder()
        {
            try
            {
                var info = new FileInfo(TokenFilePath);
                var dic = new DirectoryInfo(info.DirectoryName);

                if (dic == null || !dic.Exists)
                {
                    dic.Create();
                    File.SetAttributes(info.DirectoryName, FileAttributes.Normal);
                }
            }
            catch (Exception ex)
            {
                var str = "CreateFolder Exception：" + ex.Message;
            }
        }

        /// <summary>
        /// Downloads the country list on a thread-pool task so construction doesn't wait on the
        /// network, mapping each entry's id, name, en_name and code onto a Country. An exception
        /// stops the loop silently, so countries can end up only partly filled.
        /// </summary>
        private void InitCountryies()
        {
            Task.Run(() =>
            {
                try
                {
                    var url = DanmuConfig.BELRANO_LOGIN_COUNTRY;
                    var responseMessage = client.GetAsync(url).Result;

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var json = responseMessage.Content.ReadAsStringAsync().Result;
                        var list = JArray.Parse(json);

                        foreach (var item in list)
                        {
                            Country country = new Country();

                            country.Id = (string)item["id"];
                            country.Name = (string)item["name"];
                            country.ENName = (string)item["en_name"];
                            // Codes arrive without a plus sign, so "44" is stored as "+44"; a
                            // missing code gives just "+".
                            country.Code = "+" + (string)item["code"];

                            countries.Add(country);
                        }
                    }
                }
                catch (Exception ex)
                { }
            });
        }

        /// <summary>
        /// Background auto-login. It decodes the saved token and checks the access token by
        /// fetching user info. Only when that call returns no error text does it apply the token
        /// through OnLoginSuccess and then refresh it, which rewrites the token file. Any exception
        /// along the way ends in the catch with no login.
        /// </summary>
        private void LoadLocalToken()
        {
            Task.Run(() =>
            {
                try
                {
                    var token_json = FileIO.ReadFromFile(TokenFilePath, false);

                    token_json = DecryptBase64(token_json);

                    if (!string.IsNullOrEmpty(token_json))
                    {
                        var jObj = JObject.Parse(token_json);

                        var access_token = (string)jObj["access_token"];
                        var refresh_token = (string)jObj["refresh_token"];

                        var result = RequestUser(access_token);

                        // RequestUser's error results start with "RequestUser Error - StatusCode"
                        // or "RequestUser Exception", so either substring marks the stored token
                        // as unusable.
                        if (!string.IsNullOrEmpty(result) && !result.Contains("Exception") && !result.Contains("StatusCode"))
                        {
                            OnLoginSuccess(access_token);

                            string new_token;
                            // Only the side effect is used here: RefreshToken saves the new token
                            // JSON to disk, while the client keeps the bearer token applied just
                            // above.
                            RefreshToken(refresh_token, out new_token);
                        }
                    }
                }
                catch (Exception ex)
                {
                    var str = "LoadLocalToken Exception：" + ex.Message;
                }
            });
        }

        /// <summary>
        /// Synchronous read of the saved tokens. Both outputs are empty strings when the file can't
        /// be read, decoded or parsed, and an output is null when the JSON lacks its key.
        /// </summary>
        public void LoadLocalToken(out string accessToken, out string refreshToken)
        {
            accessToken = "";
            refreshToken = "";

            try
            {
                var token_json = FileIO.ReadFromFile(TokenFilePath, false);

                token_json = DecryptBase64(token_json);

                if (!string.IsNullOrEmpty(token_json))
                {
                    var jObj = JObject.Parse(token_json);

                    accessToken = (string)jObj["access_token"];
                    refreshToken = (string)jObj["refresh_token"];
                }
            }
            catch (Exception ex)
            {
                accessToken = "";
                refreshToken = "";
            }
        }

        /// <summary>
        /// Spreads one access token to three places: this client's Authorization header and the
        /// tokens held by ShopService and AuthorityService. ShopService also starts reloading its
        /// product list in the background.
        /// </summary>
        public void OnLoginSuccess(string token)
        {
            client.SetBearerToken(token);

            ShopService.Instance().UpdateToken(token);
            DanmuPro.Vip.AuthorityService.Instance().UpdateToken(token);
        }

        /// <summary>
        /// Logging out only deletes the saved token file; the bearer tokens already set on the
        /// clients stay as they are.
        /// </summary>
        public void OnUserLogOut()
        {
            try
            {
                if (FileIO.ExistFile(TokenFilePath))
                    FileIO.DeleteFile(TokenFilePath);
            }
            catch (Exception ex)
            {
                var str = "UserLogOut Exception：" + ex.Message;
            }
        }

        /// <summary>
        /// Returns the response body on success and a readable error string otherwise, so callers
        /// inspect the text rather than catch exceptions.
        /// </summary>
        public string RequestSession()
        {
            try
            {
                var url = DanmuConfig.BELRANO_LOGIN_SESSION;
                var responseMessage = client.GetAsync(url).Result;

                if (responseMessage.IsSuccessStatusCode)
                {
                    var result = responseMessage.Content.ReadAsStringAsync().Result;
                    return result;
                }
                else
                {
                    var str = string.Format("RequestSession Error - StatusCode：{0}", responseMessage.StatusCode);
                    return str;
                }
            }
            catch (Exception ex)
            {
                var str = "RequestSession Exception：" + ex.Message;
                return str;
            }
        }

        /// <summary>
        /// The return type is object because the result varies: a Stream of the image on success,
        /// an error string on failure, and an empty string when no session is given. Callers must
        /// test the runtime type before use.
        /// </summary>
        public object RequestImageCode(string session)
        {
            if (string.IsNullOrEmpty(session))
                return "";

            try
            {
                var url = DanmuConfig.BELRANO_LOGIN_IMAGECODE + "?session=" + session;
                var responseMessage = client.GetAsync(url).Result;

                if (responseMessage.IsSuccessStatusCode)
                {
                    var result = responseMessage.Content.ReadAsStreamAsync().Result;
                    return result;
                }
                else
                {
                    return string.Format("RequestImageCode Error - StatusCode：{0}", responseMessage.StatusCode);
                }
            }
            catch (Exception ex)
            {
                var str = "RequestImageCode Exception：" + ex.Message;
                return str;
            }
        }

        /// <summary>
        /// Sends the session, the phone number and the image code typed by the user as a JSON body,
        /// with the image code under verifyCode. It returns the raw response text or an error
        /// string.
        /// </summary>
        public string RequestMessageCode(string session, string phoneNumber, string imageCode)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    { "session",session},
                    { "phoneNumber",phoneNumber},
                    { "verifyCode",imageCode}
                }), Encoding.UTF8, "application/json");

                var url = DanmuConfig.BELRANO_LOGIN_MESSAGECODE;
                var responseMessage = client.PostAsync(url, content).Result;

                if (responseMessage.IsSuccessStatusCode)
                {
                    var result = responseMessage.Content.ReadAsStringAsync().Result;
                    return result;
                }
                else
                {
                    var str = string.Format("RequestMessageCode Error - StatusCode：{0}", responseMessage.StatusCode);
                    return str;
                }
            }
            catch (Exception ex)
            {
                var str = "RequestMessageCode Exception：" + ex.Message;
                return str;
            }
        }

        /// <summary>
        /// Exchanges a phone number and message code for tokens through the custom
        /// PhoneCodeGrantType grant. Discovery runs first to find the token endpoint, with
        /// issuer-name checks off and plain HTTP allowed. On success the whole token JSON is saved
        /// and only the access token is returned. Failures come back as text starting "Error：" or
        /// "RequestToken Exception".
        /// </summary>
        public string RequestToken(string phoneNmuber, string messageCode)
        {
            try
            {
                var response = client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                {
                    Address = DanmuConfig.BELRANO_LOGIN_HOST,
                    Policy =
                 {
                    ValidateIssuerName = false,
                    RequireHttps = false
                 }
                }).Result;

                if (response.IsError)
                {
                    var str = "Error：" + response.Error;
                    return str;
                }

                // The offline_access scope asks the server for the refresh token that RefreshToken
                // and LoadLocalToken depend on. The channel read at startup goes along as
                // ChannelProvider.
                var parames = new Dictionary<string, string>()
                {
                    ["client_Id"] = "<client-id>",
                    ["client_secret"] = "<client-secret>",
                    ["grant_type"] = "PhoneCodeGrantType",
                    ["scope"] = "scope.obs-plus.user openid offline_access",
                    ["PhoneNumber"] = phoneNmuber,
                    ["VerificationCode"] = messageCode,
                    ["ChannelProvider"] = channel
                };

                var tokenResponse = client.RequestTokenRawAsync(response.TokenEndpoint, parames).Result;

                if (tokenResponse.IsError)
                {
                    var str = "Error：" + tokenResponse.Error;
                    return str;
                }

                var tokenJson = tokenResponse.Json.ToString();
                SaveToken(tokenJson);

                return tokenResponse.AccessToken;
            }
            catch (Exception ex)
            {
                var str = "RequestToken Exception：" + ex.Message;
                return str;
            }
        }

        /// <summary>
        /// Sets the bearer token on the shared client before the call, so it changes the header for
        /// every later request from this service, even when the token is rejected.
        /// </summary>
        public string RequestUser(string accessToken)
        {
            try
            {
                client.SetBearerToken(accessToken);

                var url = DanmuConfig.BELRANO_USER_INFO;
                var responseMessage = client.GetAsync(url).Result;

                if (responseMessage.IsSuccessStatusCode)
                {
                    var result = responseMessage.Content.ReadAsStringAsync().Result;
                    return result;
                }
                else
                {
                    var str = string.Format("RequestUser Error - StatusCode：{0}", responseMessage.StatusCode);
                    return str;
                }
            }
            catch (Exception ex)
            {
                var str = "RequestUser Exception：" + ex.Message;
                return str;
            }
        }

        /// <summary>
        /// Gets a new token set from the refresh token and saves it, returning true with the new
        /// access token in new_token. A discovery or refresh error returns false and leaves
        /// new_token empty. Exceptions from the calls are not caught here and reach the caller.
        /// </summary>
        public bool RefreshToken(string refreshToken, out string new_token)
        {
            new_token = string.Empty;

            var discoveryResponse = client.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
            {
                Address = DanmuConfig.BELRANO_LOGIN_HOST,
                Policy = { ValidateIssuerName = false, RequireHttps = false }
            }).Result;

            if (discoveryResponse.IsError)
            {
                var str = "RefreshToken GetDiscoveryDocumentAsync Error：" + discoveryResponse.Error;
                return false;
            }

            TokenResponse response = client.RequestRefreshTokenAsync(new RefreshTokenRequest()
            {
                Address = discoveryResponse.TokenEndpoint,
                RefreshToken = refreshToken,
                ClientId = "<client-id>",
                ClientSecret = "<client-secret>",
                Scope = "scope.obs-plus.user openid offline_access"
            }).Result;

            if (response.IsError)
            {
                var str = "RefreshToken RequestRefreshTokenAsync Error：" + response.Error;
                return false;
            }

            SaveToken(response.Json.ToString());
            new_token = response.AccessToken;

            return true;
        }

        /// <summary>
        /// The JSON is parsed first, so text that doesn't parse throws and is never written. The
        /// original text, not a re-serialized copy, is then Base64-encoded and written to the token
        /// file.
        /// </summary>
        private void SaveToken(string tokenJson)
        {
            try
            {
                var json = JObject.Parse(tokenJson);

                var expires_in = 0;
                if (json["expires_in"] != null)
                    expires_in = (int)json["expires_in"];

                var encode_token_json = EncryptBase64(tokenJson);
                FileIO.Write2File(TokenFilePath, encode_token_json, false);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SaveToken Exception：" + ex.Message);
            }
        }

        /// <summary>
        /// Encodes the UTF-8 bytes as Base64, so "ab" becomes "YWI="; on any exception the text is
        /// returned unchanged.
        /// </summary>
        private string EncryptBase64(string source)
        {
            string result = string.Empty;
            try
            {
                result = Convert.ToBase64String(Encoding.UTF8.GetBytes(source));
            }
            catch
            {
                result = source;
            }
            return result;
        }

        /// <summary>
        /// Reverses EncryptBase64. Text that isn't valid Base64, such as a plain JSON file starting
        /// with "{", is returned unchanged, so both encoded and raw token files load.
        /// </summary>
        private string DecryptBase64(string result)
        {
            string str = string.Empty;
            try
            {
                var bytes = Convert.FromBase64String(result);
                str = Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                str = result;
            }
            return str;
        }

        /// <summary>
        /// Returns the live list, not a copy, so readers see entries as the background download
        /// adds them.
        /// </summary>
        public System.Collections.Generic.List<Country> Countries
        {
            get
            {
                return countries;
            }
        }
    }

    /// <summary>
    /// One entry of the country list, with Code already holding the leading plus sign.
    /// </summary>
    public class Country
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ENName { get; set; }

        public string Code { get; set; }
    }
}
