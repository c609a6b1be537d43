/*
 * Fetches the template market's catalogue (label colours, a framework mapping, two levels of
 * navigation, per-category template lists, details and download links) over HTTP GET with the
 * login token, and keeps it in two layers. Before a fetch, a NeedRequest check asks whether the
 * persisted snapshot in _responseCacheProxy lacks the entry or is past its deadline. Only then
 * does the code call the server; afterwards it updates that snapshot, resets its deadline and
 * localizes it. Results are also copied into the in-memory _marketCachePool, which the getters
 * read first. InitMarket must run first, and LoginProxy must carry login info or the request entry
 * points throw MarketException. Master navigations feed sub-navigations, whose sub-to-master index
 * drives the template-list preload.
 */
using Calabash.Serializer;
using CalabashTools.Login;
using DanmuPro.Excep;
using DanmuPro.Log;
using DanmuPro.Market.Cache;
using DanmuPro.Market.Response;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using ReportProcess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CalabashTools;

namespace DanmuPro.Market
{
    public class MarketProxy
    {
        /// <summary>
        /// Must be set, with LoginInfo filled, before any request; its access token is sent with
        /// every server call.
        /// </summary>
        internal CalabashTools.Login.LoginProxy LoginProxy { get; set; }

        /// <summary>
        /// LocalTemplate and UserChosen may be assigned from outside; InitMarket creates and loads
        /// each one only while it is still null.
        /// </summary>
        internal LocalTemplate LocalTemplate { get; set; }

        internal UserChosen UserChosen { get; set; }

        #region 内部成员
        #region 静态字段

        /// <summary>
        /// Query string placed after '?' in every request URL, ahead of any per-call parameters.
        /// </summary>
        private const string PARAMS = "pid=19&platid=1&vid=1";

        /// <summary>
        /// Foreground returned by GetForegroundByLabel when a label has no cached attributes.
        /// </summary>
        private const string LABEL_FOREGROUND = "#FF666662";

        /// <summary>
        /// Base of every request URL; each API path below is appended to it, then '?' and PARAMS.
        /// </summary>
        private const string SERVER_URL = "http://templates.example:18841";

        private const string LABEL_ATTRIBUTES_API = "/query_label_attributes.php";

        private const string FRAMEWORK_MAPPING_API = "/query_framework_map.php";

        private const string MASTER_NAVIGATION_API = "/query_category_main.php";

        private const string SUB_NAVIGATION_API = "/query_category_sub.php";

        private const string TEMPLATE_LIST_API = "/query_list.php";

        private const string TEMPLATE_DETAIL_API = "/query_details.php";

        private const string DOWNLOAD_API = "/query_download.php";
        #endregion
        #region 私有成员
        /// <summary>
        /// In-memory lookups read by the getters; filled by the Request methods and kept only for
        /// the life of the process.
        /// </summary>
        private MarketCachePool _marketCachePool;
        /// <summary>
        /// Response snapshot with deadlines; the NeedRequest checks read it to decide whether to go
        /// to the network.
        /// </summary>
        private ResponseCacheProxy _responseCacheProxy;
        /// <summary>
        /// Only ever tested for null here; several timing and error logs are written only once it
        /// is set, which happens in InitMarket.
        /// </summary>
        private Settings _settings;

        private Logger _logger;
        /// <summary>
        /// Source name passed with every log call.
        /// </summary>
        private string typeFullName = "MarketProxy";

        #endregion
        #endregion

        /// <summary>
        /// Leaves every member null; InitMarket fills them in.
        /// </summary>
        internal MarketProxy() { }

        /// <summary>
        /// 初始化市场模块
        /// </summary>
        /// <returns></returns>
        internal bool InitMarket()
        {
            // The logger is created outside the try, so the start message is written even when a
            // later step fails.
            if (null == _logger) { _logger = Logger.Instance(); }
            _logger.LogMarketInfo(
                string.Format("开始市场模块初始化..."),
                typeFullName,
                MethodBase.GetCurrentMethod().Name);

            // Each part is created only when null, so a second call reloads nothing; any exception
            // skips the remaining steps and returns false without the end log.
            try
            {
                if (null == _marketCachePool) { _marketCachePool = new MarketCachePool(); }
                if (null == _settings) { _settings = Settings.Instance("settings.ini"); }

                if (null == _responseCacheProxy)
                {
                    _responseCacheProxy = new ResponseCacheProxy();
                    // Loaded right after creation so the NeedRequest checks see stored data and
                    // deadlines on the first request.
                    _responseCacheProxy.Load();
                }

                if (null == LocalTemplate)
                {
                    LocalTemplate = new LocalTemplate();
                    LocalTemplate.LoadLocalTemplates();
                }

                if (null == UserChosen)
                {
                    UserChosen = new UserChosen();
                    UserChosen.LoadChoseMap();
                }
            }
            catch
            {
                return false;
            }

            _logger.LogMarketInfo(
                string.Format("市场模块初始化结束."),
                typeFullName,
                MethodBase.GetCurrentMethod().Name);

            return true;
        }

        internal IList<NavigationTitle> GetMasterNavigations()
        {
            // Null before InitMarket; afterwards whatever RequestMasterNavigation stored, which
            // may itself be null.
            if (null != _marketCachePool)
                return _marketCachePool.MasterNavigations;
            return null;
        }

        // 获得一级导航第一项
        internal NavigationTitle GetFirstMasterNavigation()
        {
            if (null != _marketCachePool)
            {
                // A missing pool, a null list and an empty list all give null.
                if (null != _marketCachePool.MasterNavigations && 0 < _marketCachePool.MasterNavigations.Count)
                    return _marketCachePool.MasterNavigations.First();
                else
                    return null;
            }
            return null;
        }

        internal IList<NavigationTitle> GetSubNavigations(int masterId)
        {
            if (null == _marketCachePool)
                return null;

            // A pool hit wins; otherwise the request path consults the snapshot or the server and
            // stores the result in the pool, even a null one, so the next call for this master is
            // a pool hit.
            if (_marketCachePool.SubNavigationDict.ContainsKey(masterId))
                return _marketCachePool.SubNavigationDict[masterId];

            return RequestSubNavigation(masterId);
        }

        internal IList<TemplateInfo> GetFirstTemplateInfos()
        {
            // Takes the first list in the pool's enumeration order; when the pool has none it
            // loads the list for the first known sub-navigation instead.
            if (null != _marketCachePool && 0 < _marketCachePool.TemplateListDict.Count)
                return _marketCachePool.TemplateListDict.First().Value;
            return RequestTemplateListAtFirst();
        }

        internal void RequestTemplateInfosAsync(int subId, TemplateListHandler handler)
        {
            // Runs on a thread-pool task and calls handler on that background thread; the task is
            // not returned, so callers cannot await it or observe its exceptions.
            Task.Factory.StartNew(() =>
            {
                RequestTemplateInfos(subId, handler);
            });
        }

        internal int GetMasterIdBySubId(int subId)
        {
            // Returns 0 for a sub id not in the inverted index, which is filled only as
            // sub-navigations are loaded.
            if (!_marketCachePool.SubInvertedIndexDict.ContainsKey(subId))
                return 0;
            return _marketCachePool.SubInvertedIndexDict[subId];
        }

        internal TemplateDetailInfo GetTemplateDetailInfo(string mid)
        {
            // Details come from the pool or, on a miss, straight from the server; they have no
            // snapshot layer and no deadline.
            if (_marketCachePool.TemplateDetailDict.ContainsKey(mid))
                return _marketCachePool.TemplateDetailDict[mid];
            return RequestTemplateDetail(mid);
        }

        internal string DownloadTemplate(string mid)
        {
            // The download link is requested fresh on every call; this method blocks for both the
            // link request and the download.
            var info = RequestDownloadDetail(mid);

            if (null == info || string.IsNullOrEmpty(info.url))
            {
                return "";
            }

            // Files go to TempDirectory/Calabash/DanmuPro/Templete as '{mid}.zip', so mid 42 is
            // saved as 42.zip.
            string savePath = Path.Combine(System.IO.Path.Combine(DirectoryBLL.TempDirectory, "Calabash"), "DanmuPro", "Templete");
            string saveName =  string.Format("{0}.zip", mid);
            DownloadResult result = new DownloadFile(info.url, savePath, saveName, "").Download();
            // Only DownloadApkOK counts as success; any other result, like a missing link, returns
            // an empty string rather than null.
            if (DownloadResult.DownloadApkOK == result)
            {
                return Path.Combine(savePath, saveName);
            }
            else
            {
                return "";
            }
        }

        internal void DownloadTemplate(string mid, TemplateDownloadCompletedHandler handler)
        {
            var info = RequestDownloadDetail(mid);

            // With no link the method returns at once and handler is never called.
            if (null == info || string.IsNullOrEmpty(info.url))
            {
                return;
            }

            string savePath = Path.Combine(System.IO.Path.Combine(DirectoryBLL.TempDirectory, "Calabash"), "DanmuPro", "Templete");
            string saveName = string.Format("{0}.zip", mid);

            Calabash.Net.Download dow = new Calabash.Net.Download(info.url,savePath,saveName);
            // Every '.tmp' is removed from the reported path, so a path such as 42.zip.tmp reaches
            // handler as 42.zip.
            dow.OnDownloadCompleted += (o, p) =>
            {
                handler(mid, p.Replace(".tmp", ""));
            };
            // Start begins the transfer; handler runs later, from the OnDownloadCompleted event.
            dow.Start();
        }

        internal void DownloadTemplateAsync(string mid, TemplateDownloadCompletedHandler handler)
        {
            // Moves the link request off the calling thread as well; the task is discarded like in
            // the other Async helpers.
            Task.Factory.StartNew(() =>
            {
                DownloadTemplate(mid, handler);
            });
        }
        #region API

        internal string GetForegroundByLabel(string label)
        {
            // Falls back to LABEL_FOREGROUND when the pool is missing or the label was never
            // loaded, instead of failing on the lookup.
            if (null == _marketCachePool || !_marketCachePool.LabelAttributes.ContainsKey(label))
                return LABEL_FOREGROUND;
            return _marketCachePool.LabelAttributes[label].color;
        }

        internal void StartCacheAllAsync()
        {
            // Background preload of the template list of each indexed sub-category; results land
            // only in the caches.
            Task.Factory.StartNew(new Action(() =>
            {
                StartCacheAll();
            }));
        }

        /// <summary>
        /// 根据模板Id获取分类名称
        /// </summary>
        /// <param name="mid"></param>
        /// <returns></returns>
        internal string GetCategoryByTemplateId(string mid)
        {
            // Any missing lookup gives '/', the same text as when no template matches, because
            // null names format as empty.
            if (null == _marketCachePool || null == _marketCachePool.MasterNavigations
                || null == _marketCachePool.SubNavigationDict
                || null == _marketCachePool.TemplateListDict)
            {
                return "/";
            }

            string masterName = null;
            string subName = null;

            // Walks each master, its subs and their already cached lists without stopping at a
            // hit, so if a template id appears under several subs the last one found wins; e.g.
            // template '9' under master 'Effects' and sub 'Fire' gives 'Effects/Fire'.
            foreach (var master in _marketCachePool.MasterNavigations)
            {
                if (_marketCachePool.SubNavigationDict.ContainsKey(master.id))
                {
                    foreach (var sub in _marketCachePool.SubNavigationDict[master.id])
                    {
                        if (_marketCachePool.TemplateListDict.ContainsKey(sub.id))
                        {
                            foreach (var temp in _marketCachePool.TemplateListDict[sub.id])
                            {
                                if (temp.id.Equals(mid))
                                {
                                    masterName = master.name;
                                    subName = sub.name;
                                }
                            }
                        }
                    }
                }
            }

            return string.Format("{0}/{1}", masterName, subName);
        }

        #endregion
        #region 内部方法
        internal void RequestLabelAttributes()
        {
            // Same guard as in the other Request entry points: without login info it throws
            // MarketException, even when the answer could come from the snapshot.
            if (null == LoginProxy || null == LoginProxy.LoginInfo)
                throw new MarketException("登录代理对象为空");

            var labels = (IList<LabelAttribute>)null;

            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Uses the stored labels unless they are missing or expired; the timing logged below
            // covers whichever path ran.
            labels = (NeedRequestLabelAttribute())
                ? RequestLabelAttributesFromNet()
                : _responseCacheProxy.LabelAttributes.labels;

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            _logger.LogMarketInfo(
                string.Format("标签属性请求耗时：{0}ms", endMillstamp - startMillstamp),
                typeFullName,
                MethodBase.GetCurrentMethod().Name);

            // A failed fetch leaves the pool untouched.
            if (null == labels) { return; }
            foreach (var label in labels)
            {
                // A label name already in the pool keeps its first stored attributes; later
                // entries with that name are ignored.
                if (!_marketCachePool.LabelAttributes.ContainsKey(label.name))
                {
                    _marketCachePool.LabelAttributes.Add(label.name, label);
                }
            }
        }

        internal void RequestFrameworkMapping()
        {
            if (null == LoginProxy || null == LoginProxy.LoginInfo)
                throw new MarketException("登录代理对象为空");

            var mappingDict = (IDictionary<string, string>)null;
            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            mappingDict = NeedRequestFrameworkMapping() ?
                RequestFrameworkMappingFromNet() :
                _responseCacheProxy.MarketSnapshot.framework_mapping;

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            _logger.LogMarketInfo(
                string.Format("模板结构映射请求耗时：{0}ms", endMillstamp - startMillstamp),
                typeFullName,
                MethodBase.GetCurrentMethod().Name);

            if (null == mappingDict)
                return;
            // The mapping is serialized back to JSON text and handed to the TemplateFrameworkMap
            // singleton's Deserialize.
            TemplateFrameworkMap.Instance().Deserialize(SerializeJson<IDictionary<string, string>>.ConvertJson(mappingDict));
        }

        internal void RequestMasterNavigation()
        {         
            if (null == LoginProxy || null == LoginProxy.LoginInfo)
                throw new MarketException("登录代理对象为空");


            var navigations = (IList<NavigationTitle>)null;

            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Besides missing or expired data, an empty cached list also forces a network fetch.
            navigations = NeedRequestMasterNavigationList()
                ? RequestMasterNavigationFromNet()
                : _responseCacheProxy.MarketSnapshot.master_navigations;

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Stored even when null, e.g. after a failed fetch; GetFirstMasterNavigation then
            // gives null and the bulk sub-navigation load returns early.
            _marketCachePool.MasterNavigations = navigations;

            _logger.LogMarketInfo(
                            string.Format("一级导航请求耗时：{0}ms", endMillstamp - startMillstamp),
                            typeFullName,
                            MethodBase.GetCurrentMethod().Name);
        }

        internal void RequestSubNavigation()
        {
            // Loads sub-navigations for each master already in the pool, so it must follow
            // RequestMasterNavigation.
            if (null == _marketCachePool || null == _marketCachePool.MasterNavigations)
                return;

            foreach (var master in _marketCachePool.MasterNavigations)
            {
                // Null entries in the master list are skipped.
                if (null == master) { continue; }
                var subs = RequestSubNavigation(master.id);
                if (null != subs && !_marketCachePool.SubNavigationDict.ContainsKey(master.id))
                {
                    _marketCachePool.SubNavigationDict.Add(master.id, subs);
                }
            }
        }

        internal IList<TemplateInfo> RequestTemplateListAtFirst()
        {
            if (null == _marketCachePool || null == _marketCachePool.SubNavigationDict
                || _marketCachePool.SubNavigationDict.Count == 0)
            {
                return null;
            }
            // Uses the first master entry in the dictionary's enumeration order and its first sub;
            // a null or empty sub list, or a null first sub, returns null.
            var subIdValues = _marketCachePool.SubNavigationDict.First();
            if (null == subIdValues.Value || null == subIdValues.Value.FirstOrDefault())
            {
                return null;
            }
            var subId = subIdValues.Value.First().id;
            var masterId = subIdValues.Key;
            return RequestTemplateList(masterId, subId);
        }

        private IList<LabelAttribute> RequestLabelAttributesFromNet()
        {
            if (null == LoginProxy.LoginInfo)
                return null;
            // Blocking GET with the access token and 5000 as the timeout argument; the reply text
            // is parsed as JSON into the response type.
            var labelAttrResponse = (LabelAttributesResponse)
                SerializeJson<LabelAttributesResponse>.Instance(
                Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}",
                SERVER_URL,
                LABEL_ATTRIBUTES_API,
                PARAMS),
                LoginProxy.LoginInfo.AccessToken, 5000));
            // Only a null parse counts as failure; whatever data holds, even null, is stored,
            // given a new deadline and localized.
            if (null == labelAttrResponse)
                return null;
            var labels = labelAttrResponse.data;
            _responseCacheProxy.LabelAttributes.labels = labels;
            // Resetting the deadline is what lets NeedRequestLabelAttribute serve this list from
            // the cache on later calls.
            _responseCacheProxy.LabelAttributes.ResetDeadline();
            _responseCacheProxy.LocalizeLabelAttributeList();
            return labels;
        }

        /// <summary>
        /// 是否需要请求网络数据
        /// </summary>
        /// <returns></returns>
        private bool NeedRequestLabelAttribute()
        {
            // Fetch when any level is missing or the deadline, in seconds, lies in the past; with
            // deadline 100 a check at second 100 still uses the cache and one at 101 fetches.
            return (null == _responseCacheProxy
                || null == _responseCacheProxy.LabelAttributes
                || null == _responseCacheProxy.LabelAttributes.labels
                || _responseCacheProxy.LabelAttributes.deadline < DateTimeBLL.CurrentSecondStamp());
        }

        private bool NeedRequestFrameworkMapping()
        {
            // Unlike the other checks this one does not test whether framework_mapping itself is
            // present; a fresh shared deadline alone serves the snapshot's value, which may be
            // null.
            return null == _responseCacheProxy
                || _responseCacheProxy.MarketSnapshot.deadline < DateTimeBLL.CurrentSecondStamp();
        }

        private IDictionary<string, string> RequestFrameworkMappingFromNet()
        {
            if (null == LoginProxy.LoginInfo)
            {
                return null;
            }

            var fmResponse = (FrameworkMappingResponse)SerializeJson<FrameworkMappingResponse>.Instance(Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}",
                SERVER_URL,
                FRAMEWORK_MAPPING_API,
                PARAMS),
                LoginProxy.LoginInfo.AccessToken, 5000));
            if (null == fmResponse)
            {
                return null;
            }

            var fmDict = new Dictionary<string, string>();
            // Only the first pair of each element is kept, empty elements are skipped and a
            // repeated key keeps its first value; e.g. [{a:x},{},{a:y},{b:z}] gives {a:x, b:z}.
            foreach (IDictionary<string, string> mapping in fmResponse.data)
            {
                if (mapping.Count == 0)
                    continue;
                if (!fmDict.ContainsKey(mapping.First().Key))
                    fmDict.Add(mapping.First().Key, mapping.First().Value);
            }
            // Replaces the whole mapping and restarts the snapshot deadline, which is shared with
            // the navigation and template-list entries.
            _responseCacheProxy.MarketSnapshot.framework_mapping = fmDict;
            _responseCacheProxy.MarketSnapshot.ResetDeadline();
            _responseCacheProxy.LocalizeMarketSnapshot();
            return fmDict;
        }

        /// <summary>
        /// 是否需要请求网络数据
        /// </summary>
        /// <returns></returns>
        private bool NeedRequestMasterNavigationList()
        {
            return null == _responseCacheProxy
                || null == _responseCacheProxy.MarketSnapshot
                || null == _responseCacheProxy.MarketSnapshot.master_navigations
                || _responseCacheProxy.MarketSnapshot.master_navigations.Count == 0
                || _responseCacheProxy.MarketSnapshot.deadline < DateTimeBLL.CurrentSecondStamp();
        }

        private IList<NavigationTitle> RequestMasterNavigationFromNet()
        {
            // 判断 登录信息
            if (null == LoginProxy.LoginInfo)
                return null;

            var masterResponse = (MasterNavigationResponse)SerializeJson<MasterNavigationResponse>.Instance(
                Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}",
                SERVER_URL,
                MASTER_NAVIGATION_API,
                PARAMS),
                LoginProxy.LoginInfo.AccessToken, 5000));
            // A reply without data counts as failure, so the snapshot keeps its previous
            // navigations and deadline.
            if (null == masterResponse || null == masterResponse.data)
                return null;
            var navs = masterResponse.data;
            _responseCacheProxy.MarketSnapshot.master_navigations = navs;
            _responseCacheProxy.MarketSnapshot.ResetDeadline();
            _responseCacheProxy.LocalizeMarketSnapshot();
            return navs;
        }

        private IList<NavigationTitle> RequestSubNavigation(int masterId)
        {
            if (null == LoginProxy || null == LoginProxy.LoginInfo)
                throw new MarketException("登录代理对象为空");

            var subs = (IList<NavigationTitle>)null;
            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Cache when this master has an entry and the shared deadline is still fresh,
            // otherwise the server; the network path also writes the snapshot.
            subs = NeedRequestSubNavigationMapping(masterId)
                ? RequestSubNavigationFromNet(masterId)
                : RequestSubNavigationFromCache(masterId);

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Timing is logged only once settings exist, that is after InitMarket.
            if (null != _settings)
            {
                _logger.LogMarketInfo(
                        string.Format("二级导航请求耗时：{0}ms", endMillstamp - startMillstamp),
                        typeFullName,
                        MethodBase.GetCurrentMethod().Name);
            }

            // Both pool lookups are updated on each call, whether the data came from cache or
            // network: the per-master list is added only if absent, while the inverted index is
            // overwritten.
            CacheSubNavigationDict(masterId, subs);
            CacheSubInvertedIndex(masterId, subs);

            return subs;
        }

        private IList<NavigationTitle> RequestSubNavigationFromNet(int masterId)
        {
            if (null == LoginProxy.LoginInfo)
                return null;
            // Adds mcateid=<masterId> to the query, e.g. mcateid=3.
            var subResponse = (SubNavigationResponse)SerializeJson<SubNavigationResponse>.Instance(Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}&{3}={4}",
                SERVER_URL,
                SUB_NAVIGATION_API,
                PARAMS,
                "mcateid",
                masterId),
                LoginProxy.LoginInfo.AccessToken, 5000));

            if (null == subResponse)
                return null;

            // data may be null; it is still cached under the master id.
            var subs = subResponse.data;
            // 缓存数据写入到文件
            CacheSubNavigationMapping(masterId, subs);
            return subs;
        }

        private IList<NavigationTitle> RequestSubNavigationFromCache(int masterId)
        {
            // Reached only after NeedRequestSubNavigationMapping has confirmed that this key
            // exists.
            return _responseCacheProxy.MarketSnapshot.sub_navigations[masterId];
        }

        private void CacheSubNavigationMapping(int masterId, IList<NavigationTitle> data)
        {
            // Builds any missing level of the response cache, then inserts or replaces the list
            // for this master.
            if (null == _responseCacheProxy)
            { _responseCacheProxy = new ResponseCacheProxy(); }

            if (null == _responseCacheProxy.MarketSnapshot)
            { _responseCacheProxy.MarketSnapshot = new MarketSnapshot(); }
            if (null == _responseCacheProxy.MarketSnapshot.sub_navigations)
            { _responseCacheProxy.MarketSnapshot.sub_navigations = new Dictionary<int, IList<NavigationTitle>>(); }

            if (_responseCacheProxy.MarketSnapshot.sub_navigations.ContainsKey(masterId))
            {
                _responseCacheProxy.MarketSnapshot.sub_navigations[masterId] = data;
            }
            else
            {
                _responseCacheProxy.MarketSnapshot.sub_navigations.Add(masterId, data);
            }
            // The deadline belongs to the whole snapshot, so resetting it here extends the cached
            // life of every other snapshot entry too.
            _responseCacheProxy.MarketSnapshot.ResetDeadline();
            _responseCacheProxy.LocalizeMarketSnapshot();
        }

        /// <summary>
        /// 是否需要请求网络数据
        /// </summary>
        /// <returns></returns>
        private bool NeedRequestSubNavigationMapping(int masterId)
        {
            // Fetch when the master has no stored entry or the shared deadline has passed.
            return null == _responseCacheProxy
                || null == _responseCacheProxy.MarketSnapshot
                || null == _responseCacheProxy.MarketSnapshot.sub_navigations
                || true != _responseCacheProxy.MarketSnapshot.sub_navigations.ContainsKey(masterId)
                || _responseCacheProxy.MarketSnapshot.deadline < DateTimeBLL.CurrentSecondStamp();
        }

        private void CacheSubNavigationDict(int masterId, IList<NavigationTitle> subNavigations)
        {
            // The first stored list wins; later calls for the same master do not replace it, even
            // when the stored value is null.
            if (!_marketCachePool.SubNavigationDict.ContainsKey(masterId))
            {
                _marketCachePool.SubNavigationDict.Add(masterId, subNavigations);
            }
        }

        private void CacheSubInvertedIndex(int masterId, IList<NavigationTitle> subNavigations)
        {
            if (null == subNavigations)
                return;
            foreach (var sub in subNavigations)
            {
                // Maps each sub id to its master, with the last writer winning; e.g. sub 7 listed
                // under master 2 gives SubInvertedIndexDict[7] = 2, which GetMasterIdBySubId and
                // the template preload read.
                if (_marketCachePool.SubInvertedIndexDict.ContainsKey(sub.id))
                {
                    _marketCachePool.SubInvertedIndexDict[sub.id] = masterId;
                }
                else
                {
                    _marketCachePool.SubInvertedIndexDict.Add(sub.id, masterId);
                }
            }
        }

        private IList<NavigationTitle> RequestSubNavigationAtFisrt()
        {
            if (null == _marketCachePool || null == _marketCachePool.MasterNavigations
                || 0 == _marketCachePool.MasterNavigations.Count)
            {
                return null;
            }
            // Loads the sub-navigations of the first master in the pool's list.
            var masterId = _marketCachePool.MasterNavigations.First().id;
            return RequestSubNavigation(masterId);
        }

        private void RequestTemplateList()
        {
            // Needs the inverted index built by earlier sub-navigation loads; with none, nothing
            // is preloaded.
            if (null == _marketCachePool || null == _marketCachePool.MasterNavigations
                || null == _marketCachePool.SubInvertedIndexDict
                || _marketCachePool.SubInvertedIndexDict.Count == 0)
            {
                return;
            }

            // Each sub id is loaded together with its master from the index; a MarketException for
            // one pair is logged and the loop moves on, while any other exception ends the
            // preload.
            foreach (var kvp in _marketCachePool.SubInvertedIndexDict)
            {
                try
                {
                    RequestTemplateList(kvp.Value, kvp.Key);
                }
                catch (MarketException e)
                {
                    // Errors are logged only once settings exist.
                    if (null != _settings)
                        _logger.LogMarketError(
                            string.Format("{0}|{1}", e.Message, e.StackTrace),
                            typeFullName,
                            MethodBase.GetCurrentMethod().Name);
                }
            }
        }

        private IList<TemplateInfo> GetTemplateInfos(int subId)
        {
            // Pool first; on a miss, the inverted index supplies the master id the request needs,
            // and a sub id found in neither gives null.
            if (_marketCachePool.TemplateListDict.ContainsKey(subId))
            {
                return _marketCachePool.TemplateListDict[subId];
            }

            if (_marketCachePool.SubInvertedIndexDict.ContainsKey(subId))
                return RequestTemplateList(_marketCachePool.SubInvertedIndexDict[subId], subId);
            return null;
        }

        private void RequestTemplateInfos(int subId, TemplateListHandler handler)
        {
            // handler receives this proxy and the list, which may be null.
            handler(this, GetTemplateInfos(subId));
        }

        private IList<TemplateInfo> RequestTemplateList(int masterId, int subId)
        {
            if (null == LoginProxy || null == LoginProxy.LoginInfo)
                throw new MarketException("登录代理对象为空");

            var infos = (IList<TemplateInfo>)null;

            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Same two-layer choice as for the navigation lists, keyed by sub id and the
            // snapshot's shared deadline.
            infos = NeedRequestTemplateListMapping(subId)
                ? RequestTemplateListFromNet(masterId, subId)
                : RequestTemplateListFromSnapshot(subId);

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            if (null != _settings)
            {
                _logger.LogMarketInfo(
                    string.Format("[{0}-{1}]模板列表请求耗时：{2}ms",
                    masterId, subId, endMillstamp - startMillstamp),
                    typeFullName,
                    MethodBase.GetCurrentMethod().Name);
            }

            // The pool entry is always set, even to null.
            Cache2Pool(subId, infos);
            return infos;
        }

        private IList<TemplateInfo> RequestTemplateListFromNet(int masterId, int subId)
        {
            // Only page 1 is requested; the query adds mcateid, scateid and page, e.g.
            // mcateid=3&scateid=7&page=1.
            var listResponse = (TemplateListResponse)SerializeJson<TemplateListResponse>.Instance(Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}&{3}={4}&{5}={6}&{7}={8}",
                SERVER_URL,
                TEMPLATE_LIST_API,
                PARAMS,
                "mcateid",
                masterId,
                "scateid",
                subId,
                "page",
                1),
                LoginProxy.LoginInfo.AccessToken, 5000));
            if (null == listResponse || null == listResponse.data)
                return null;
            var infos = listResponse.data;
            // Network lists are sorted newest first before caching, so copies served from the
            // snapshot are already in that order.
            Sort(ref infos);
            Cache2Snapshot(subId, infos);
            return infos;
        }

        /// <summary>
        /// 不使用网络请求顺序
        /// </summary>
        /// <param name="data"></param>
        private void Sort(ref IList<TemplateInfo> data)
        {
            // Swap-based sort: for each position i, any later item with a larger converted ctime
            // is swapped in, leaving the newest remaining item at i. ctimes [1,3,2] become [3,1,2]
            // after i=0 and [3,2,1] after i=1, using about n²/2 comparisons.
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = i + 1; j < data.Count; j++)
                {
                    // 逆序排序
                    if (DateTimeBLL.ConvertDateTimeInt(data[i].ctime) < DateTimeBLL.ConvertDateTimeInt(data[j].ctime))
                    {
                        var swap = data[i];
                        data[i] = data[j];
                        data[j] = swap;
                    }
                }
            }
        }

        private IList<TemplateInfo> RequestTemplateListFromSnapshot(int subId)
        {
            // Reached only after NeedRequestTemplateListMapping confirmed the key; cached lists
            // were sorted when they were fetched.
            return _responseCacheProxy.MarketSnapshot.template_mapping[subId];
        }

        private void Cache2Snapshot(int subId, IList<TemplateInfo> data)
        {
            // Builds missing cache levels, inserts or replaces this sub's list, then restarts the
            // shared deadline and localizes the snapshot.
            if (null == _responseCacheProxy)
                _responseCacheProxy = new ResponseCacheProxy();

            if (null == _responseCacheProxy.MarketSnapshot)
                _responseCacheProxy.MarketSnapshot = new MarketSnapshot();
            if (null == _responseCacheProxy.MarketSnapshot.template_mapping)
                _responseCacheProxy.MarketSnapshot.template_mapping = new Dictionary<int, IList<TemplateInfo>>();

            if (!_responseCacheProxy.MarketSnapshot.template_mapping.ContainsKey(subId))
            {
                _responseCacheProxy.MarketSnapshot.template_mapping.Add(subId, data);
            }
            else
            {
                _responseCacheProxy.MarketSnapshot.template_mapping[subId] = data;
            }
            _responseCacheProxy.MarketSnapshot.ResetDeadline();
            _responseCacheProxy.LocalizeMarketSnapshot();
        }

        /// <summary>
        /// 是否需要请求网络数据
        /// </summary>
        /// <returns></returns>
        private bool NeedRequestTemplateListMapping(int subId)
        {
            // Fetch when any level is missing, this sub has no entry or the deadline second has
            // passed.
            var needrequest = null == _responseCacheProxy
                               || null == _responseCacheProxy.MarketSnapshot
                               || null == _responseCacheProxy.MarketSnapshot.template_mapping
                               || true != _responseCacheProxy.MarketSnapshot.template_mapping.ContainsKey(subId)
                               || _responseCacheProxy.MarketSnapshot.deadline < DateTimeBLL.CurrentSecondStamp();
            return needrequest;
        }

        private void RequestTemplateDetail()
        {
        }

        private TemplateDetailInfo RequestTemplateDetail(String templateId)
        {

            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // Unlike the list requests there is no login guard and no cache check here; the query
            // adds mid=<templateId>.
            var dtlResponse = (TemplateDetailResponse)SerializeJson<TemplateDetailResponse>.Instance(Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}&{3}={4}",
                SERVER_URL,
                TEMPLATE_DETAIL_API,
                PARAMS,
                "mid",
                templateId),
                LoginProxy.LoginInfo.AccessToken, 5000));
            IList<TemplateDetailInfo> dtlInfos = null;
            if (null != dtlResponse) { dtlInfos = dtlResponse.data; }

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            if (null != _settings)
            {
                _logger.LogMarketInfo(
                   string.Format("模板详情请求耗时：{0}ms",
                   endMillstamp - startMillstamp),
                   typeFullName,
                   MethodBase.GetCurrentMethod().Name);
            }

            // A null reply or null data returns null and leaves the pool alone; otherwise the
            // first detail is stored and read back from the pool.
            if (null == dtlInfos)
                return null;
            Cache2Pool(templateId, dtlInfos);
            return _marketCachePool.TemplateDetailDict[templateId];
        }

        private DownloadInfo RequestDownloadDetail(String mid)
        {
            long startMillstamp = DateTimeBLL.CurrentMillisStamp();

            // The access token goes both into the query as token and into the call's token
            // argument, with PCID sent as guid.
            var downResponse = (DownloadResponse)SerializeJson<DownloadResponse>.Instance(Network.HttpGetConnectToServer(string.Format(
                "{0}{1}?{2}&{3}={4}&{5}={6}&{7}={8}",
                SERVER_URL,
                DOWNLOAD_API,
                PARAMS,
                "token",
                LoginProxy.LoginInfo.AccessToken,
                "mid",
                mid,
                "guid",
                LoginProxy.LoginInfo.PCID),
                LoginProxy.LoginInfo.AccessToken, 5000));

            long endMillstamp = DateTimeBLL.CurrentMillisStamp();

            // A null reply returns before the timing is logged.
            if (null == downResponse)
                return null;
            var infos = downResponse.data;

            _logger.LogMarketInfo(
                string.Format("下载链接请求耗时：{0}ms",
                endMillstamp - startMillstamp),
                typeFullName,
                MethodBase.GetCurrentMethod().Name);

            // Only the first download entry is used; null or empty data gives null.
            return null == infos ? null : infos.FirstOrDefault();
        }

        private void Cache2Pool(int subId, IList<TemplateInfo> templateInfos)
        {
            // Insert or overwrite, so the pool holds the latest list for the sub, null included.
            if (_marketCachePool.TemplateListDict.ContainsKey(subId))
            {
                _marketCachePool.TemplateListDict[subId] = templateInfos;
                return;
            }
            _marketCachePool.TemplateListDict.Add(subId, templateInfos);
        }

        private void Cache2Pool(string templateId, IList<TemplateDetailInfo> infos)
        {
            // infos must hold at least one item, since First throws on an empty list; only that
            // first detail is kept.
            if (!_marketCachePool.TemplateDetailDict.ContainsKey(templateId))
            {
                _marketCachePool.TemplateDetailDict.Add(templateId, infos.First());
                return;
            }
            _marketCachePool.TemplateDetailDict[templateId] = infos.First();
        }

        private void StartCacheAll()
        {
            // Does nothing before InitMarket; otherwise preloads the template list of each indexed
            // sub.
            if (null == _marketCachePool)
                return;
            RequestTemplateList();
        }
        #endregion
    }
}
