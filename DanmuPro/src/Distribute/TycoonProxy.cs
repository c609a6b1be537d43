/*
 * Keeps in-memory tycoon data and serves card and detail requests from it before calling
 * TycoonBLL. Both request kinds share one cache entry per tycoon id. Card fetches fill Base and
 * FavStyle, while detail fetches fill Base, FavAnchors and ActiveTimes, so a detail request after
 * a card fetch still fetches once more and merges into the same entry. Id lists, active times,
 * recommendations and banner text live in public fields, and ClearData resets all of them except
 * the banner map.
 */
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Model;
using CalabashTools;
using CalabashTools.Login;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.Distribute
{
    public class TycoonProxy
    {
        static TycoonProxy _tycoonProxy;

        /// <summary>
        /// These five fields start null and are never given a non-null value in this class; only
        /// ClearData writes them, back to null.
        /// </summary>
        public List<string> tycoonAllIdList;
        public List<string> tycoonExceptIdList;
        public TycoonActiveTimesModel tycoonAllActiveTimes;
        public TycoonActiveTimesModel tycoonExceptActiveTimes;

        public TycoonMoreModel tycoonRecommends;
        /// <summary>
        /// Keyed by tycoon id; created once in the constructor and cleared, not replaced, by
        /// ClearData.
        /// </summary>
        public Dictionary<string, TycoonCacheModel> tycoonCache;
        /// <summary>
        /// Keyed by the aid passed to AddTycoonBanner; ClearData leaves it untouched.
        /// </summary>
        public Dictionary<int, string> tycoonBannerData;

        public static TycoonProxy Instance()
        {
            if (_tycoonProxy == null)
            {
                _tycoonProxy = new TycoonProxy();
            }

            return _tycoonProxy;
        }
        private TycoonProxy()
        {
            tycoonCache = new Dictionary<string, TycoonCacheModel>();
            tycoonBannerData = new Dictionary<int, string>();
        }

        /// <summary>
        /// Builds the card from the cache only when both Base and FavStyle are present. Otherwise
        /// it fetches with the id AppBLL.GetBigDataIdByPlatformID returns for the current platform,
        /// stores the result and returns whatever TycoonBLL gave.
        /// </summary>
        public TycoonCardModel GetTycoonCardData(string tycoonId, LoginProxy loginProxy)
        {
            if (tycoonCache.ContainsKey(tycoonId))
            {
                TycoonCacheModel tycoonCacheModel = tycoonCache[tycoonId];
                if (tycoonCacheModel.Base != null && tycoonCacheModel.FavStyle != null)
                {
                    TycoonCardModel tycoonCardModel = new TycoonCardModel();
                    tycoonCardModel.LastModify = tycoonCacheModel.LastModify;
                    tycoonCardModel.Data = new TycoonCardDataModel();
                    tycoonCardModel.Data.Base = tycoonCacheModel.Base;
                    tycoonCardModel.Data.FavStyle = tycoonCacheModel.FavStyle;
                    return tycoonCardModel;
                }
                else
                {
                    // Reached when the entry exists but a field is missing, for example after a
                    // detail fetch that left FavStyle unset.
                    TycoonCardModel tycoonCardModel = TycoonBLL.GetTycoonCardData(AppBLL.GetBigDataIdByPlatformID(ClientProxy.Instance().PlatformId), tycoonId, loginProxy);
                    AddTycoonCache(tycoonId, tycoonCardModel);
                    return tycoonCardModel;
                }
            }
            else
            {
                TycoonCardModel tycoonCardModel = TycoonBLL.GetTycoonCardData(AppBLL.GetBigDataIdByPlatformID(ClientProxy.Instance().PlatformId), tycoonId, loginProxy);
                AddTycoonCache(tycoonId, tycoonCardModel);
                return tycoonCardModel;
            }
        }
        /// <summary>
        /// Follows the same pattern as GetTycoonCardData, but a hit needs Base, FavAnchors and
        /// ActiveTimes all non-null, so an entry filled only by a card fetch misses here.
        /// </summary>
        public TycoonDetailModel GetTycoonDetailData(string tycoonId, LoginProxy loginProxy)
        {
            if (tycoonCache.ContainsKey(tycoonId))
            {
                TycoonCacheModel tycoonCacheModel = tycoonCache[tycoonId];
                if (tycoonCacheModel.Base != null && tycoonCacheModel.FavAnchors != null && tycoonCacheModel.ActiveTimes != null)
                {
                    TycoonDetailModel tycoonDetailModel = new TycoonDetailModel();
                    tycoonDetailModel.LastModify = tycoonCacheModel.LastModify;
                    tycoonDetailModel.Data = new TycoonDetailDataModel();
                    tycoonDetailModel.Data.Base = tycoonCacheModel.Base;
                    tycoonDetailModel.Data.FavAnchors = tycoonCacheModel.FavAnchors;
                    tycoonDetailModel.Data.ActiveTimes = tycoonCacheModel.ActiveTimes;
                    return tycoonDetailModel;
                }
                else
                {
                    TycoonDetailModel tycoonDetailModel = TycoonBLL.GetTycoonDetailData(AppBLL.GetBigDataIdByPlatformID(ClientProxy.Instance().PlatformId), tycoonId, loginProxy);
                    AddTycoonCache(tycoonId, tycoonDetailModel);
                    return tycoonDetailModel;
                }
            }
            else
            {
                TycoonDetailModel tycoonDetailModel = TycoonBLL.GetTycoonDetailData(AppBLL.GetBigDataIdByPlatformID(ClientProxy.Instance().PlatformId), tycoonId, loginProxy);
                AddTycoonCache(tycoonId, tycoonDetailModel);
                return tycoonDetailModel;
            }
        }
        /// <summary>
        /// Inserts or overwrites, so the latest data for an aid wins.
        /// </summary>
        public void AddTycoonBanner(int aid, string bannerData)
        {
            if (tycoonBannerData.ContainsKey(aid))
            {
                tycoonBannerData[aid] = bannerData;
            }
            else
            {
                tycoonBannerData.Add(aid, bannerData);
            }
        }
        /// <summary>
        /// Null input or null Data leaves the cache unchanged. For an existing entry only FavStyle
        /// is replaced and Base keeps its earlier value, while a new entry gets both.
        /// </summary>
        public void AddTycoonCache(string tycoonId, TycoonCardModel tycoonCard)
        {
            if (tycoonCard == null || tycoonCard.Data == null)
            {
                return;
            }

            if (tycoonCache.ContainsKey(tycoonId))
            {
                tycoonCache[tycoonId].FavStyle = tycoonCard.Data.FavStyle;
            }
            else
            {
                TycoonCacheModel tycoonCacheModel = new TycoonCacheModel();
                tycoonCacheModel.Base = tycoonCard.Data.Base;
                tycoonCacheModel.FavStyle = tycoonCard.Data.FavStyle;
                tycoonCache.Add(tycoonId, tycoonCacheModel);
            }
        }
        /// <summary>
        /// Unlike the card overload, this overwrites all three fields of an existing entry,
        /// including Base. Any exception is written to the console and swallowed, so callers do not
        /// see it.
        /// </summary>
        public void AddTycoonCache(string tycoonId, TycoonDetailModel tycoonDetail)
        {
            try
            {
                if (tycoonDetail == null || tycoonDetail.Data == null)
                {
                    return;
                }

                if (tycoonCache.ContainsKey(tycoonId))
                {
                    tycoonCache[tycoonId].Base = tycoonDetail.Data.Base;
                    tycoonCache[tycoonId].FavAnchors = tycoonDetail.Data.FavAnchors;
                    tycoonCache[tycoonId].ActiveTimes = tycoonDetail.Data.ActiveTimes;
                }
                else
                {
                    TycoonCacheModel tycoonCacheModel = new TycoonCacheModel();
                    tycoonCacheModel.Base = tycoonDetail.Data.Base;
                    tycoonCacheModel.FavAnchors = tycoonDetail.Data.FavAnchors;
                    tycoonCacheModel.ActiveTimes = tycoonDetail.Data.ActiveTimes;
                    tycoonCache.Add(tycoonId, tycoonCacheModel);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"------------TycoonProxy.AddTycoonCache:" + ex.Message 
                    + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false for a null or empty id and for an unloaded list. Otherwise it does a
        /// linear search of tycoonAllIdList, so the cost grows with the list's length.
        /// </summary>
        public bool IsTycoon(string tycoonId)
        {
            if (String.IsNullOrEmpty(tycoonId) == true)
            {
                return false;
            }
            if (tycoonAllIdList == null)
            {
                return false;
            }

            return tycoonAllIdList.Contains(tycoonId);
        }

        /// <summary>
        /// After this, IsTycoon returns false for every id until tycoonAllIdList is assigned again,
        /// and every card or detail request refetches.
        /// </summary>
        public void ClearData()
        {
            tycoonAllIdList = null;
            tycoonExceptIdList = null;
            tycoonAllActiveTimes = null;
            tycoonExceptActiveTimes = null;
            tycoonRecommends = null;
            tycoonCache.Clear();
        }
    }
}
