/*
 * Picks up to ten tycoon ids at a time to recommend, skipping ids already recommended. The shared
 * instance holds tycoonRecommendCache, seeded from the proxy's recommendation list.
 * GetChangeTycoonIdList reads the chosen periods from settings, and GetActiveTycoonIdList turns
 * them into candidate ids from the proxy. GetDetailTycoonRecommends then drops cached ids, takes
 * the first ten and adds them to the cache. Once the cache is at least as large as the candidate
 * list, it is cleared and the cycle restarts from the front.
 */
using Calabash.Serializer;
using CalabashIni;
using CalabashTools;
using DanmuPro.Distribute;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static DanmuPro.DialogTycoonCard;
using static DanmuPro.DialogTycoonInfo;

namespace DanmuPro.Model
{
    /// <summary>
    /// 适用本模型的配置项
    /// （土豪卡片、土豪详情、更多）时间配置项
    /// (土豪推荐)时间配置项
    /// (土豪卡片、土豪详情、更多）土豪ID列表(服务器请求返回列表，包含所有时间段的)
    /// (土豪推荐)土豪ID列表（服务器请求返回列表，不包含时间配置项中的时间段列表）
    /// 土豪推荐缓存：添加时若缓存中包含此id则不添加，在土豪总列表中搜索，若不在既有数据当中则删除，
    /// 只需添加动作
    /// 其他时间点对比，返回可切换列表
    /// 数量配置项
    /// </summary>
    public class TycoonRecommendHandleModel
    {
        private static TycoonRecommendHandleModel _tycoonChangeCacheModel = null;
        /// <summary>
        /// Ids already handed out or seeded. The field is public, so other code can read or change
        /// it directly.
        /// </summary>
        public List<string> tycoonRecommendCache;
        private TycoonProxy _tycoonProxy;
        private DanmuPro.Settings _settings;

        public static  TycoonRecommendHandleModel Instance() 
        {
            if (_tycoonChangeCacheModel == null)
            {
                _tycoonChangeCacheModel = new TycoonRecommendHandleModel();
            }
            return  _tycoonChangeCacheModel; 
        }
        private TycoonRecommendHandleModel() {
            _tycoonProxy = TycoonProxy.Instance();
            _settings = DanmuPro.Settings.Instance("settings.ini");
            InitRecommenCache();
        }

        /// <summary>
        /// Seeds the cache with each FromId in the proxy's current recommendation list, skipping
        /// repeats. It adds nothing when that data or its list is missing.
        /// </summary>
        private void InitRecommenCache()
        {
            if (tycoonRecommendCache == null)
            {
                tycoonRecommendCache = new List<string>();
            }
            if(_tycoonProxy.tycoonRecommends == null ||_tycoonProxy == null || _tycoonProxy.tycoonRecommends == null || _tycoonProxy.tycoonRecommends.Data == null || _tycoonProxy.tycoonRecommends.Data.AudienceAndVulgarTycoonListList == null) { return; }
            for (int i = 0; i < _tycoonProxy.tycoonRecommends.Data.AudienceAndVulgarTycoonListList.Count; i++)
            {
                if (!tycoonRecommendCache.Contains(_tycoonProxy.tycoonRecommends.Data.AudienceAndVulgarTycoonListList[i].Base.FromId))
                {
                    tycoonRecommendCache.Add(_tycoonProxy.tycoonRecommends.Data.AudienceAndVulgarTycoonListList[i].Base.FromId);
                }
            }
        }

        /// <summary>
        /// Returns a new list, so the caller's list is never modified; on the six-period path that
        /// list is the proxy's own tycoonExceptIdList. When the input has no more entries than the
        /// cache, the cache is emptied first, so nothing is removed and every id is offered again.
        /// Example: input a,b,c,d with cache a,b gives c,d; input a,b with cache a,b,c clears the
        /// cache and gives a,b.
        /// </summary>
        private List<string> RemoveCache(List<string> tycoonList)
        {
            if (tycoonList == null) { return null; }
            List<string> totalTycoonList =  tycoonList.Select(d => (string)d.Clone()).ToList();
            
            if (totalTycoonList != null)
            {
                if (tycoonList.Count <= tycoonRecommendCache.Count)
                {
                    tycoonRecommendCache.Clear();
                }
                for (int i = 0; i < tycoonRecommendCache.Count; i++)
                {
                    string currentCache = tycoonRecommendCache[i];
                    if (totalTycoonList != null && totalTycoonList.Contains(currentCache))
                    {
                        // List.Remove drops only the first match, so an id present twice in the
                        // input still appears once.
                        totalTycoonList.Remove(tycoonRecommendCache[i]);
                    }
                }
            }
            return totalTycoonList;
        }

        /// <summary>
        /// An empty cache is refilled from the proxy before filtering. For example, take 25
        /// candidates with nothing seeded. The first call returns ids 1 to 10, the second 11 to 20
        /// and the third 21 to 25. On the fourth call the cache holds 25, the count test in
        /// RemoveCache clears it, and ids 1 to 10 come back.
        /// </summary>
        private List<string> GetDetailTycoonRecommends(List<string> totalExceptTycoonList)
        {
            if (tycoonRecommendCache != null && tycoonRecommendCache.Count == 0)
            {
                InitRecommenCache();
            }
            List<string> totalTycoonList = RemoveCache(totalExceptTycoonList);

            List<string> result = new List<string>();
            if (totalTycoonList != null)
            {
                int takeCount = totalTycoonList.Count;
                if (takeCount > 10)
                {
                    takeCount = 10;
                }

                for (int i = 0; i < takeCount; i++)
                {
                    result.Add(totalTycoonList[i]);
                    // Adding each taken id to the cache is what makes the next call skip it.
                    Add(totalTycoonList[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Appends the id unless it is already present, so the list holds no repeats.
        /// </summary>
        public void Add(string tycoonId)
        {
            if (!tycoonRecommendCache.Contains(tycoonId))
            {
                tycoonRecommendCache.Add(tycoonId);
            }
        }

        /// <summary>
        /// A null selection returns an empty list at once, without touching the cache. Exactly six
        /// entries, whatever their values, take the proxy's full tycoonExceptIdList. Otherwise the
        /// values 1, 2, 4, 8, 16 and 32 add the ids of hours 1-4, 5-8, 9-12, 13-16, 17-18 and 19-24
        /// respectively, and any other value adds nothing. Example: [1, 32] yields the union of
        /// hours 1-4 and 19-24.
        /// </summary>
        public List<string> GetActiveTycoonIdList(List<int> activeTime)
        {
            List<string> activeTimeExceptIdList = new List<string>();
            if (activeTime == null) { return activeTimeExceptIdList; }
            if(activeTime.Count == 6)
            {
                activeTimeExceptIdList  = _tycoonProxy.tycoonExceptIdList;
            }
            else
            {
                for (int i = 0; i < activeTime.Count; i++)
                {
                    if (activeTime[i] == 1)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_1).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_2).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_3).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_4).ToList();
                    }
                    if (activeTime[i] == 2)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_5).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_6).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_7).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_8).ToList();
                    }
                    if (activeTime[i] == 4)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_9).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_10).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_11).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_12).ToList();
                    }
                    if (activeTime[i] == 8)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_13).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_14).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_15).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_16).ToList();
                    }
                    if (activeTime[i] == 16)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_17).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_18).ToList();
                    }
                    if (activeTime[i] == 32)
                    {
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_19).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_20).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_21).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_22).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_23).ToList();
                        activeTimeExceptIdList = activeTimeExceptIdList.Union(_tycoonProxy.tycoonExceptActiveTimes.Hour_24).ToList();
                    }
                    activeTimeExceptIdList = activeTimeExceptIdList.Distinct().ToList();
                }
                
            }
            // An empty selection still lands here. An empty candidate list always passes the count
            // test in RemoveCache, so it clears the cache and returns nothing.
            return GetDetailTycoonRecommends(activeTimeExceptIdList);
            

        }

        /// <summary>
        /// Reads the settings on every call, so a changed period choice applies to the next
        /// request.
        /// </summary>
        public List<string> GetChangeTycoonIdList()
        {
            List<int> activeTime = GetActiveTimes();
            return GetActiveTycoonIdList(activeTime);
        }

        /// <summary>
        /// With no saved period setting, all six keys are returned, which sends
        /// GetActiveTycoonIdList down its six-entry path. Otherwise only checked, non-null entries
        /// count, so a saved list with nothing checked gives an empty list. A null settings object,
        /// or a deserialization that yields null, also gives an empty list.
        /// </summary>
        private List<int> GetActiveTimes() 
        {
            List<int> activeTimes = new List<int>();
            if (_settings == null) { return activeTimes; }
            string activeJson = _settings.ReadTycoonPeriod();
            if (string.IsNullOrEmpty(activeJson))
            {
                activeTimes.Add((int)TimeKEY.kHour_1_4);
                activeTimes.Add((int)TimeKEY.kHour_5_8);
                activeTimes.Add((int)TimeKEY.kHour_9_12);
                activeTimes.Add((int)TimeKEY.kHour_13_16);
                activeTimes.Add((int)TimeKEY.kHour_17_18);
                activeTimes.Add((int)TimeKEY.kHour_19_24);
                return activeTimes;
            }
            List<TycoonDialogActiveModel> activeList = SerializeJson<List<TycoonDialogActiveModel>>.Instance(activeJson);
            if (!(activeList is null))
            {
                for (int i = 0; i < activeList.Count; i++)
                {
                    TycoonDialogActiveModel active = activeList[i];
                    if(active != null && active.isChecked)
                    {
                        activeTimes.Add(active.ActiveTimeKey);
                    }
                }
            }
            return activeTimes;
        }

        /// <summary>
        /// After this, the next GetDetailTycoonRecommends call sees an empty cache and reseeds it
        /// from the proxy.
        /// </summary>
        public void ClearData()
        {
            tycoonRecommendCache.Clear();
        }
    }
}
