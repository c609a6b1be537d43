/*
 * Fetches tycoon id lists, active times, card, detail and "more" data, plus banner data, from the
 * TycoonConfig endpoints, and turns the replies into view models. The overloads that take a
 * LoginProxy return null for a missing or anonymous login; otherwise they send pid, token, guid
 * and an empty userName, as form fields or inside a JSON body. The [Obsolete] overloads send only
 * query parameters or pid and ids. InitTycoonData ties the calls together and fills the shared
 * TycoonProxy singleton with id lists and up to ten recommendations. The remaining helpers turn
 * hour and style lists into labels, and download, verify and unzip a data file for a callback.
 */
using CalabashTools;
using CalabashTools.Login;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using Calabash.Net;

namespace DanmuPro.BLL
{
    public class TycoonBLL
    {
        /// <summary>
        /// Returns the raw response text without parsing it, or null without a request when aid is
        /// 0. The advpic and advlist methods below follow the same pattern against their own
        /// endpoints.
        /// </summary>
        public static string GetTycconBannerAdvbarData(int aid)
        {
            if (aid == 0)
            {
                return null;
            }
            string msg = Network.HttpGetConnectToServer(string.Format("{0}?aid={1}", TycoonConfig.QUERY_ADVBAR_URL, aid), 15000);

            return msg;
        }

        public static string GetTycconBannerAdvpicData(int aid)
        {
            if (aid == 0)
            {
                return null;
            }
            string msg = Network.HttpGetConnectToServer(string.Format("{0}?aid={1}", TycoonConfig.QUERY_ADVPIC_URL, aid), 15000);

            return msg;
        }

        public static string GetTycconBannerAdvlistData(int aid)
        {
            if (aid == 0)
            {
                return null;
            }
            string msg = Network.HttpGetConnectToServer(string.Format("{0}?aid={1}", TycoonConfig.QUERY_ADVLIST_URL, aid), 15000);

            return msg;
        }

        [Obsolete]
        public static List<string> GetTycoonIdList(int pid, int all)
        {
            if (pid == 0)
            {
                return null;
            }
            string ids = Network.HttpGetConnectToServer(string.Format("{0}?pid={1}&all={2}", TycoonConfig.QUERY_LIST_URL, pid, all), 15000);
            if (string.IsNullOrEmpty(ids))
            {
                return null;
            }
            return CalabashTools.SerializeJson<List<string>>.Instance(ids);
        }

        public static List<string> GetTycoonIdList(int pid, int all, LoginProxy loginProxy)
        {
            // Returns null before any request when pid is 0, the proxy or its cached login is
            // missing, or the login is anonymous. Callers therefore get null both for "not
            // allowed" and for "no reply", never an empty list.
            if (pid == 0 || loginProxy == null || loginProxy.LoginInfoCache == null || loginProxy.LoginInfoCache.anonymous)
            {
                return null;
            }

            string token = loginProxy.LoginInfoCache.login_check;
            string guid = loginProxy.LoginInfoCache.pcid;
            // userName is always sent as an empty string. Only token (from login_check) and guid
            // (from pcid) carry values from the cached login.
            string userName = "";

            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("pid", Convert.ToString(pid));
            formData.Add("all", Convert.ToString(all));
            formData.Add("token", token);
            formData.Add("guid", guid);
            formData.Add("userName", userName);

            // The same fields are posted as form data here, where the obsolete overload puts them
            // in a query string.
            var ids = Network.PostWebRequest(TycoonConfig.QUERY_LIST_URL, formData);

            if (string.IsNullOrEmpty(ids))
            {
                return null;
            }

            return CalabashTools.SerializeJson<List<string>>.Instance(ids);
        }

        /// <summary>
        /// Sends a plain GET with no login data and deserializes the reply directly into
        /// TycoonActiveTimesModel. Returns null when pid is 0 or the reply is empty.
        /// </summary>
        public static TycoonActiveTimesModel GetTycoonActiveTimes(int pid, int all)
        {
            if (pid == 0)
            {
                return null;
            }
            string json = Network.HttpGetConnectToServer(string.Format("{0}?pid={1}&all={2}", TycoonConfig.QUERY_ACTIVE_TIMES_URL, pid, all), 15000);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            return CalabashTools.SerializeJson<TycoonActiveTimesModel>.Instance(json);
        }

        [Obsolete]
        public static TycoonActiveTimeRespModel GetTycoonActiveTimes(int pid, int all, long stamp)
        {
            if (pid == 0)
            {
                return null;
            }
            string json = Network.HttpGetConnectToServer(string.Format("{0}?pid={1}&all={2}&st={3}", TycoonConfig.QUERY_ACTIVE_TIMES_URL, pid, all, stamp), 15000);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // The concrete reply model depends on the "type" field. The text is therefore first
            // parsed loosely as a JObject, just to read that field.
            JObject resJObj;
            try
            {
                resJObj = JsonConvert.DeserializeObject(json) as JObject;
            }
            catch (Exception e)
            {
                // Malformed JSON returns null instead of propagating the exception.
                return null;
            }
            // A JSON array or scalar is not a JObject, so the "as" cast yields null and the method
            // returns null.
            if (resJObj == null)
            {
                return null;
            }

            JToken pidToken = resJObj.GetValue("type");
            if (pidToken == null)
            {
                return null;
            }

            // type 1 selects the server model, and every other number (for example 0 or 2) selects
            // the CDN model. The whole text is then deserialized a second time into the chosen
            // type.
            if (pidToken.Value<int>() == 1)
            {
                return SerializeJson<TycoonServerActiveTimeRespModel>.Instance(json);
            }
            else
            {
                return SerializeJson<TycoonCDNActiveTimeRespModel>.Instance(json);
            }
        }

        /// <summary>
        /// Uses the same type-based choice of model as the obsolete overload. The request, however,
        /// is a form POST carrying the login fields, and the login checks mean null also results
        /// when nobody is logged in.
        /// </summary>
        public static TycoonActiveTimeRespModel GetTycoonActiveTimes(int pid, int all, long stamp, LoginProxy loginProxy)
        {
            if (pid == 0 || loginProxy == null || loginProxy.LoginInfoCache == null || loginProxy.LoginInfoCache.anonymous)
            {
                return null;
            }

            string token = loginProxy.LoginInfoCache.login_check;
            string guid = loginProxy.LoginInfoCache.pcid;
            string userName = "";

            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("pid", Convert.ToString(pid));
            formData.Add("all", Convert.ToString(all));
            formData.Add("token", token);
            formData.Add("guid", guid);
            formData.Add("userName", userName);

            var json = Network.PostWebRequest(TycoonConfig.QUERY_ACTIVE_TIMES_URL, formData);


            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            JObject resJObj;
            try
            {
                resJObj = JsonConvert.DeserializeObject(json) as JObject;
            }
            catch (Exception e)
            {
                return null;
            }

            if (resJObj == null)
            {
                return null;
            }

            JToken pidToken = resJObj.GetValue("type");
            if (pidToken == null)
            {
                return null;
            }

            if (pidToken.Value<int>() == 1)
            {
                return SerializeJson<TycoonServerActiveTimeRespModel>.Instance(json);
            }
            else
            {
                return SerializeJson<TycoonCDNActiveTimeRespModel>.Instance(json);
            }
        }



        [Obsolete]
        public static TycoonMoreModel GetTycoonMoreData(int pid, List<string> ids)
        {
            if (pid == 0 || ids == null || ids.Count == 0)
            {
                return null;
            }
            // The body here is JSON, not form data: a TycoonParamsModel holding pid and ids is
            // serialized and posted as UTF-8 with a timeout of 10000.
            string strParams = SerializeJson<TycoonParamsModel>.ConvertJson(new TycoonParamsModel() { pid = pid, ids = ids });

            string resMsg = CalabashTools.Network.PostWebRequest(TycoonConfig.QUERY_MORE_URL, strParams, Encoding.UTF8, 10000);

            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonMoreModel>.Instance(resMsg);
        }

        public static TycoonMoreModel GetTycoonMoreData(int pid, List<string> ids, LoginProxy loginProxy)
        {
            // A null or empty id list also returns null, so nothing is posted.
            if (pid == 0 || ids == null || ids.Count == 0 || loginProxy == null || loginProxy.LoginInfoCache == null || loginProxy.LoginInfoCache.anonymous)
            {
                return null;
            }

            string token = loginProxy.LoginInfoCache.login_check;
            string guid = loginProxy.LoginInfoCache.pcid;
            string userName = "";

            // Unlike the form-based calls, this overload puts the login fields inside the JSON
            // body next to pid and ids.
            string strParams = SerializeJson<TycoonParamsModel>.ConvertJson(new TycoonParamsModel()
            {
                pid = pid,
                ids = ids,
                token = token,
                guid = guid,
                userName = userName
            });

            string resMsg = CalabashTools.Network.PostWebRequest(TycoonConfig.QUERY_MORE_URL, strParams, Encoding.UTF8, 10000);

            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonMoreModel>.Instance(resMsg);
        }


        [Obsolete]
        public static TycoonCardModel GetTycoonCardData(int pid, string tycoonId)
        {
            if (pid == 0)
            {
                return null;
            }

            // Only pid 0 short-circuits to null. tycoonId is not checked before it is formatted
            // into the query.
            string resMsg = CalabashTools.Network.HttpGetConnectToServer(string.Format("{0}?pid={1}&id={2}", TycoonConfig.QUERY_CARD_URL,
                pid, tycoonId), 15000);
            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonCardModel>.Instance(resMsg);
        }


        public static TycoonCardModel GetTycoonCardData(int pid, string tycoonId, LoginProxy loginProxy)
        {
            // Only pid and the login state are checked. tycoonId goes out unchanged as the form
            // field "id", even if it is empty.
            if (pid == 0 || loginProxy == null || loginProxy.LoginInfoCache == null || loginProxy.LoginInfoCache.anonymous)
            {
                return null;
            }

            string token = loginProxy.LoginInfoCache.login_check;
            string guid = loginProxy.LoginInfoCache.pcid;
            string userName = "";

            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("pid", Convert.ToString(pid));
            formData.Add("id", Convert.ToString(tycoonId));
            formData.Add("token", token);
            formData.Add("guid", guid);
            formData.Add("userName", userName);

            var resMsg = Network.PostWebRequest(TycoonConfig.QUERY_CARD_URL, formData);
            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonCardModel>.Instance(resMsg);
        }



        [Obsolete]
        public static TycoonDetailModel GetTycoonDetailData(int pid, string tycoonId)
        {
            if (pid == 0)
            {
                return null;
            }
            // Works like the obsolete card request but against the detail endpoint, and
            // deserializes the reply into TycoonDetailModel.
            string resMsg = CalabashTools.Network.HttpGetConnectToServer(string.Format("{0}?pid={1}&id={2}", TycoonConfig.QUERY_DETAIL_URL,
                pid, tycoonId), 15000);

            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonDetailModel>.Instance(resMsg);
        }

        public static TycoonDetailModel GetTycoonDetailData(int pid, string tycoonId, LoginProxy loginProxy)
        {
            // Applies the same login checks and the same form fields as the card overload; only
            // the endpoint and the reply model differ.
            if (pid == 0 || loginProxy == null || loginProxy.LoginInfoCache == null || loginProxy.LoginInfoCache.anonymous)
            {
                return null;
            }

            string token = loginProxy.LoginInfoCache.login_check;
            string guid = loginProxy.LoginInfoCache.pcid;
            string userName = "";

            Dictionary<string, string> formData = new Dictionary<string, string>();
            formData.Add("pid", Convert.ToString(pid));
            formData.Add("id", Convert.ToString(tycoonId));
            formData.Add("token", token);
            formData.Add("guid", guid);
            formData.Add("userName", userName);

            var resMsg = CalabashTools.Network.PostWebRequest(TycoonConfig.QUERY_DETAIL_URL, formData);
            if (string.IsNullOrEmpty(resMsg))
            {
                return null;
            }

            return SerializeJson<TycoonDetailModel>.Instance(resMsg);
        }

        /// <summary>
        /// Copies the Base statistics one to one. The active-time list and the favourite-style list
        /// are each reduced to a single label by the recommend helpers. Base must be non-null, or
        /// this throws.
        /// </summary>
        public static TycoonListSettingModel.Element ChangeToViewModel(TycoonMoreListModel tycoonMoreListModel)
        {
            TycoonListSettingModel.Element element = new TycoonListSettingModel.Element()
            {
                Id = tycoonMoreListModel.Base.FromId,
                Name = tycoonMoreListModel.Base.FromName,
                SevenGiftValue = tycoonMoreListModel.Base.SevenGiftValue,
                AllTimeGiftValue = tycoonMoreListModel.Base.AllTimeGiftValue,
                AllTimeMsgNum = tycoonMoreListModel.Base.AllTimeMsgNum,
                TycoonLastLevel = tycoonMoreListModel.Base.LastLevel,
                TycoonLevel = tycoonMoreListModel.Base.Level,
                ActiveTimes = GetActiveTimesRecommend(tycoonMoreListModel.ActiveTimes),
                FavStyle = GetFavStylesRecommend(tycoonMoreListModel.FavStyle)
            };

            return element;
        }

        /// <summary>
        /// Maps the same fields as the overload above, except FavStyle, which keeps its default
        /// value.
        /// </summary>
        public static TycoonListSettingModel.Element ChangeToViewModel(TycoonDetailDataModel tycoonDetailModel)
        {
            TycoonListSettingModel.Element element = new TycoonListSettingModel.Element()
            {
                Id = tycoonDetailModel.Base.FromId,
                Name = tycoonDetailModel.Base.FromName,
                SevenGiftValue = tycoonDetailModel.Base.SevenGiftValue,
                AllTimeGiftValue = tycoonDetailModel.Base.AllTimeGiftValue,
                AllTimeMsgNum = tycoonDetailModel.Base.AllTimeMsgNum,
                TycoonLastLevel = tycoonDetailModel.Base.LastLevel,
                TycoonLevel = tycoonDetailModel.Base.Level,
                ActiveTimes = GetActiveTimesRecommend(tycoonDetailModel.ActiveTimes)
            };

            return element;
        }

        /// <summary>
        /// Card data supplies only Base fields, so ActiveTimes and FavStyle keep their default
        /// values.
        /// </summary>
        public static TycoonListSettingModel.Element ChangeToViewModel(TycoonCardDataModel tycoonCardModel)
        {
            TycoonListSettingModel.Element element = new TycoonListSettingModel.Element()
            {
                Id = tycoonCardModel.Base.FromId,
                Name = tycoonCardModel.Base.FromName,
                SevenGiftValue = tycoonCardModel.Base.SevenGiftValue,
                AllTimeGiftValue = tycoonCardModel.Base.AllTimeGiftValue,
                AllTimeMsgNum = tycoonCardModel.Base.AllTimeMsgNum,
                TycoonLastLevel = tycoonCardModel.Base.LastLevel,
                TycoonLevel = tycoonCardModel.Base.Level
            };

            return element;
        }


        /// <summary>
        /// Inverts anchor-to-style data into a style-to-anchors index. FavAnchorStylesDic maps each
        /// style to the anchors that list it, and FavAnchorStylesList holds the styles in
        /// first-seen order.
        /// </summary>
        public static TycoonFavAnchorViewModel GetAnchorsFavStyles(List<TycoonFavAnchorModel> favAnchors)
        {
            TycoonFavAnchorViewModel favAnchorViewModel = new TycoonFavAnchorViewModel()
            {

                FavAnchorStylesDic = new Dictionary<string, ISet<TycoonFavAnchorViewModel.FavAnchor>>(),
                FavAnchorStylesList = new List<string>()
            };
            // A null input still yields the two empty, non-null collections.
            if (favAnchors == null)
            {
                return favAnchorViewModel;
            }

            for (int i = 0; i < favAnchors.Count; i++)
            {
                // Each entry gets a fresh set holding its own anchor. A new style key receives a
                // copy of that set, so a later Add under one key never changes another key's set.
                ISet<TycoonFavAnchorViewModel.FavAnchor> favAnchorSet = new HashSet<TycoonFavAnchorViewModel.FavAnchor>();
                TycoonFavAnchorModel favAnchorModel = favAnchors[i];
                TycoonFavAnchorViewModel.FavAnchor favAnchor = new TycoonFavAnchorViewModel.FavAnchor() { Anchor = favAnchorModel.Emcee, SourceUrl = favAnchorModel.SourceLink };

                favAnchorSet.Add(favAnchor);
                // SourcegName is split on the full-width comma, the ASCII comma and the
                // ideographic enumeration comma, and it must not be null. Empty pieces, such as
                // the one after a trailing comma, also become keys.
                string[] favStyles = favAnchorModel.SourcegName.Split(new char[] { '、', ',', '，' });
                for (int j = 0; j < favStyles.Length; j++)
                {
                    // The first time a style appears, it gets a dictionary entry and is appended
                    // to the list. For example, anchor A with "x、y" followed by anchor B with "y"
                    // gives {x:{A}, y:{A,B}} and the list [x, y].
                    if (!favAnchorViewModel.FavAnchorStylesDic.ContainsKey(favStyles[j]))
                    {
                        favAnchorViewModel.FavAnchorStylesDic.Add(favStyles[j], new HashSet<TycoonFavAnchorViewModel.FavAnchor>(favAnchorSet));
                        favAnchorViewModel.FavAnchorStylesList.Add(favStyles[j]);
                    }
                    else
                    {
                        favAnchorViewModel.FavAnchorStylesDic[favStyles[j]].Add(favAnchor);
                    }
                }
            }

            return favAnchorViewModel;
        }

        /// <summary>
        /// Converts hours into distinct range labels joined by a separator, in first-seen order.
        /// For example, [3, 4, 10] gives the 0-4 label, then the 8-12 label. Values outside 1 to
        /// 24, including 0, are skipped.
        /// </summary>
        public static string GetActiveTimes(List<int> activeTimes)
        {
            if (activeTimes == null)
            {
                return string.Empty;
            }
            string activeTimesStr = string.Empty;
            for (int i = 0; i < activeTimes.Count; i++)
            {
                int time = activeTimes[i];
                if (time > 0 && time < 5)
                {
                    // Duplicates are prevented by a substring check on the text built so far, not
                    // by a set.
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("0-4点")))
                    {
                        activeTimesStr += CalabashTools.Encrypt.TEXT("0-4点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
                else if (time > 4 && time < 9)

                {
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("4-8点")))
                    {

                        activeTimesStr += CalabashTools.Encrypt.TEXT("4-8点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
                else if (time > 8 && time < 13)

                {
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("8-12点")))
                    {
                        activeTimesStr += CalabashTools.Encrypt.TEXT("8-12点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
                else if (time > 12 && time < 17)
                {
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("12-16点")))
                    {

                        activeTimesStr += CalabashTools.Encrypt.TEXT("12-16点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
                else if (time > 16 && time < 19)
                {
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("16-18点")))
                    {
                        activeTimesStr += CalabashTools.Encrypt.TEXT("16-18点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
                else if (time > 18 && time < 25)
                {
                    if (!activeTimesStr.Contains(CalabashTools.Encrypt.TEXT("18-24点")))
                    {
                        activeTimesStr += CalabashTools.Encrypt.TEXT("18-24点");
                        activeTimesStr += CalabashTools.Encrypt.TEXT("，");
                    }
                }
            }
            // Removes the separator left after the last label. A null list, an empty list or a
            // list with only out-of-range hours returns an empty string.
            if (!string.IsNullOrEmpty(activeTimesStr) && activeTimesStr.Substring(activeTimesStr.Length - 1).Equals(CalabashTools.Encrypt.TEXT("，")))
            {
                activeTimesStr = activeTimesStr.Substring(0, activeTimesStr.Length - 1);
            }

            return activeTimesStr;
        }

        /// <summary>
        /// Looks only at the first hour. Unlike GetActiveTimes, 0 and negative values fall into
        /// 0-4, and anything above 18, including values over 24, falls into 18-24. For example,
        /// [20, 3] gives 18-24.
        /// </summary>
        public static string GetActiveTimesRecommend(List<int> activeTimes)
        {
            string activeTimesStr = string.Empty;
            if (activeTimes == null || activeTimes.Count == 0)
            {
                return activeTimesStr;
            }

            int time = activeTimes[0];
            if (time < 5)
            {
                activeTimesStr = CalabashTools.Encrypt.TEXT("0-4点");
            }
            else if (time > 4 && time < 9)
            {

                activeTimesStr = CalabashTools.Encrypt.TEXT("4-8点");
            }
            else if (time > 8 && time < 13)
            {
                activeTimesStr = CalabashTools.Encrypt.TEXT("8-12点");
            }
            else if (time > 12 && time < 17)
            {
                activeTimesStr = CalabashTools.Encrypt.TEXT("12-16点");
            }
            else if (time > 16 && time < 19)
            {
                activeTimesStr = CalabashTools.Encrypt.TEXT("16-18点");
            }
            else
            {
                activeTimesStr = CalabashTools.Encrypt.TEXT("18-24点");
            }

            return activeTimesStr;
        }

        /// <summary>
        /// Uses only the first string and returns its first piece, so ["A、B", "C"] gives "A". A
        /// null or empty list gives an empty string.
        /// </summary>
        public static string GetFavStylesRecommend(List<string> favStyles)
        {
            string favStylesStr = string.Empty;
            if (favStyles == null || favStyles.Count == 0)
            {
                return favStylesStr;
            }
            favStylesStr = favStyles[0];
            string[] favStylesArray = favStylesStr.Split(new char[] { '，', ',', '、' });
            if (favStylesArray.Length != 0)
            {
                favStylesStr = favStylesArray[0];
            }

            return favStylesStr;
        }


        /// <summary>
        /// Copies only Reason, IsAddToVip, IsSelfAdd and CreateStamp from tempElement, and leaves
        /// the statistics fields on element as they are. Does nothing if either argument is null.
        /// </summary>
        public static void ChangeTycoonListElement(TycoonListSettingModel.Element element, TycoonListSettingModel.Element tempElement)
        {
            if (element == null || tempElement == null)
            {
                return;
            }
            element.Reason = tempElement.Reason;
            element.IsAddToVip = tempElement.IsAddToVip;
            element.IsSelfAdd = tempElement.IsSelfAdd;
            element.CreateStamp = tempElement.CreateStamp;

        }


        /// <summary>
        /// Downloads into the temp directory under a new GUID-based .zip name, so repeated calls
        /// never collide on a file name. The work happens in the Download callbacks after Start,
        /// not in this method.
        /// </summary>
        public static void DownloadTycoonFile(string url, string md5, Action<string> callBack)
        {
            new Calabash.Net.Download(url
                , CalabashTools.DirectoryBLL.TempDirectory
                , string.Format(CalabashTools.Encrypt.TEXT("{0}.zip"), Guid.NewGuid()))
            {

                OnProgressChanged = (e1, v1) =>
                {

                },

                OnDownloadCompleted = (e2, v2) =>
                {
                    // This is a plain, case-sensitive string comparison, so md5 must match the
                    // exact format Md5File2 returns. On a mismatch nothing further happens and
                    // callBack is never called.
                    if (MD5.Md5File2(v2).Equals(md5))
                    {
                        UnzipTyconnFile(v2, callBack);
                    }
                }
            }.Start();
        }

        /// <summary>
        /// Returns quietly when the path is empty or the file does not exist.
        /// </summary>
        public static void UnzipTyconnFile(string downloadFileFullName, Action<string> callBack)
        {
            if (string.IsNullOrEmpty(downloadFileFullName) || !FileIO.ExistFile(downloadFileFullName))
            {
                return;
            }

            // Drops the last four characters (the ".zip" suffix DownloadTycoonFile adds). For
            // example, tmp\abc.zip is unzipped into the folder tmp\abc.
            string decompressedPath = downloadFileFullName.Substring(0, downloadFileFullName.Length - 4);
            DirectoryBLL.CreateFolder(decompressedPath);

            if (FileIO.UnZip(downloadFileFullName, decompressedPath))
            {
                // Only the first file returned by ListAllFiles is read; any other files in the
                // archive are ignored. callBack is skipped when it is null or the content is
                // empty.
                List<System.IO.FileInfo> fl = FileIO.ListAllFiles(decompressedPath);

                if (fl != null && fl.Count > 0)
                {
                    string content = FileIO.ReadFromFile(fl[0].FullName);
                    if (callBack != null && !string.IsNullOrEmpty(content))
                    {
                        callBack(content);
                    }
                }
            }

        }

        

        /// <summary>
        /// Returns without changes when the TycoonProxy singleton or room is null.
        /// </summary>
        public static void InitTycoonData(Calabash.Tools.Model.Protocol.UniqueRoom room, CalabashTools.Login.LoginProxy loginProxy)
        {
            TycoonProxy tycoonProxy = TycoonProxy.Instance();
            if (tycoonProxy == null || room == null)
            {
                return;
            }
            // Maps the room's platform id to the id that every request below sends as pid.
            int Id = AppBLL.GetBigDataIdByPlatformID(room.PlatformId);
            if (loginProxy != null && loginProxy.LoginInfoCache != null && !loginProxy.LoginInfoCache.anonymous)
            {
                // These two requests differ only in "all" (1 versus 0). Only the all=0 list feeds
                // the recommendations below.
                tycoonProxy.tycoonAllIdList = GetTycoonIdList(Id, 1, loginProxy);
                tycoonProxy.tycoonExceptIdList = GetTycoonIdList(Id, 0, loginProxy);
            }
            else
            {
                // For a missing or anonymous login, an empty recommendation model with IsLogin
                // false is stored and no requests are made. The existing id lists keep whatever
                // they held before.
                tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                tycoonProxy.tycoonRecommends.Data.IsLogin = false;
                return;
            }
            if (tycoonProxy.tycoonExceptIdList != null)
            {
                int recommendsIdCount = tycoonProxy.tycoonExceptIdList.Count;
                // 本地最多支持10个
                int recommendsIdTotal = recommendsIdCount > 10 ? 10 : recommendsIdCount;
                // Takes at most the first ten ids in order. For example, 25 ids send the first 10,
                // while 3 ids send all 3.
                List<string> recommendsId = new List<string>();
                for (int i = 0; i < recommendsIdTotal; i++)
                {
                    recommendsId.Add(tycoonProxy.tycoonExceptIdList[i]);
                }
                // An empty list still stores a model, with IsLogin true, which keeps it distinct
                // from the anonymous empty state.
                if (recommendsId.Count == 0)
                {
                    tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                    tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                    tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                    tycoonProxy.tycoonRecommends.Data.IsLogin = true;
                    return;
                }
                // This value is null if the request fails. In that case IsLogin is never set and
                // tycoonRecommends stays null.
                tycoonProxy.tycoonRecommends = GetTycoonMoreData(Id, recommendsId, loginProxy);
                if (tycoonProxy.tycoonRecommends != null && tycoonProxy.tycoonRecommends.Data != null)
                {
                    tycoonProxy.tycoonRecommends.Data.IsLogin = true;
                }

            }
            else
            {
                // A failed "except" request (a null list) also stores an empty model marked
                // IsLogin true.
                tycoonProxy.tycoonRecommends = new TycoonMoreModel();
                tycoonProxy.tycoonRecommends.Data = new TycoonMoreDataModel();
                tycoonProxy.tycoonRecommends.Data.TotalCount = 0;
                tycoonProxy.tycoonRecommends.Data.IsLogin = true;
            }
        }
    }
}
