/*
 * Keeps an in-memory list of Fans records, shared through a static instance that Instance()
 * creates on first call. Add appends a fan only when Contains finds no entry matching it by Id or
 * by Name. ReloadFansCacheStorage empties the list but keeps the same object.
 */
using Calabash.AccountCentre.Utils;
using Calabash.Business.Score.Model;
using System;
using System.Collections.Generic;

namespace Calabash.AccountCentre.Storage
{
    /// <summary>
    /// 粉丝缓存池
    /// </summary>
    public class FansCacheStorage
    {
        private static FansCacheStorage _instance;

        /// <summary>
        /// 粉丝相关信息
        /// </summary>
        public List<Fans> fansCacheList { get; private set; }

        /// <summary>
        /// The constructor is public. Once Instance() has run, any later new FansCacheStorage
        /// shares the static instance's list object, so adds through either are seen by both.
        /// Before that, each new object gets its own empty list.
        /// </summary>
        public FansCacheStorage()
        {
            if (_instance != null)
            {
                this.fansCacheList = _instance.fansCacheList;
            }
            if (_instance == null)
            {
                fansCacheList = new List<Fans>();
            }
        }


        public static FansCacheStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new FansCacheStorage();
            }
            return _instance; 
        }

        public void ReloadFansCacheStorage() 
        {
            if (this.fansCacheList == null)
            {
                this.fansCacheList = new List<Fans>();
            }
            fansCacheList.Clear();
        }

        public void AddFans() 
        { 
        }

        /// <summary>
        /// An entry matches when its Id equals fan.Id, or else when its Name equals fan.Name.
        /// Entries with a null Id or Name skip that test. A null fan is never contained.
        /// </summary>
        public bool Contains(Fans fan) 
        {
            if (fan == null)
            {
                return false;
            }

            foreach (Fans fans in this.fansCacheList)
            {
                if (fans.Id != null && fans.Id.Equals(fan.Id))
                {
                    return true;
                }
                else if (fans.Name != null && fans.Name.Equals(fan.Name))
                {
                    return true;
                }
            }
            return false;
        }

        public void Add(Fans fan)
        {
            if (this.fansCacheList == null)
            {
                fansCacheList = new List<Fans>();
            }

            // A fan matching an existing entry by Id or Name is silently dropped. For example, if
            // an entry with Id "7" is cached, a new fan with Id "7" is not added even when its
            // Name differs.
            if (!Contains(fan))
            {
                this.fansCacheList.Add(fan);
            }
        }
    }
}
