/*
 * Keeps a bounded, process-wide list that pairs a request string with a SignInDanmu, so a later
 * lookup can recover the danmu from an identifier found inside the request. New cells go to the
 * end, the oldest is dropped once 1000 are held, lookups match by substring and removal matches
 * the exact string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalabashTools;
using DanmuPro.OtherModule.SignIn;

namespace DanmuPro.Model.Storage
{
    public class ScoreCacheStorage
    {
        /// <summary>
        /// Created lazily by Instance on its first call; every caller then shares this one list.
        /// </summary>
        private static ScoreCacheStorage _scoreCacheStorage;

        private const int MAX_COUNT = 1000;

        public List<CacheCell> cacheList;

        private ScoreCacheStorage()
        {
            if (cacheList == null)
            {
                cacheList = new List<CacheCell>();
            }
        }

        public static ScoreCacheStorage Instance()
        {
            if (_scoreCacheStorage==null)
            {
                _scoreCacheStorage=new ScoreCacheStorage();
            }

            return _scoreCacheStorage;
        }

        public void Add(string msg, SignInDanmu danmu)
        {
            if (cacheList==null)
            {
                cacheList = new List<CacheCell>();
            }

            // Evicts the oldest entry first, so adding a 1001st cell leaves the count at 1000.
            if (cacheList.Count >= MAX_COUNT)
            {
                cacheList.RemoveAt(0);
            }

            CacheCell cell = new CacheCell()
            {
                Request = msg,
                signInDanmu = danmu
            };

            lock (cacheList)
            {
                cacheList.Add(cell);
            }
        }

        public CacheCell FindCacheCell(string businessId)
        {
            if (string.IsNullOrEmpty(businessId))
            {
                return null;
            }
            // Returns the first, and so oldest, cell whose request contains the id anywhere; for
            // example, id "12" also matches a request holding "123".
            for (int i = 0; i < cacheList.Count; i++)
            {
                if (cacheList[i].Request.Contains(businessId))
                {
                    return cacheList[i];
                }
            }
            return null;
        }

        public void Remove(string msg)
        {
            if (cacheList==null||cacheList.Count==0||string.IsNullOrEmpty(msg))
            {
                return;
            }

            lock (cacheList)
            {
                for (int i = 0; i < cacheList.Count; i++)
                {
                    CacheCell cell = cacheList[i];
                    // Exact, case-sensitive match; only the first equal cell is removed, and any
                    // duplicates stay.
                    if (cell.Request.Equals(msg))
                    {
                        cacheList.Remove(cell);
                        break;
                    }
                }
            }
        }

        public class CacheCell
        {
            public string Request { get; set; }
            public SignInDanmu signInDanmu { get; set; }

        }

    }
}
