/*
 * Keeps a shared list of resource models that callers add to, remove from and search by anchor,
 * platform and room. Add and Remove ignore null input and check membership before taking a lock on
 * the list itself. GetCacheModel scans the list without locking and returns the first match or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.DataUpload.Model
{
    /// <summary>
    /// 资源标识符缓存类
    /// </summary>
    public class ResourceCacheStorage
    {
        /// <summary>
        /// 标识符缓存列表
        /// </summary>
        public  IList<ResourceCacheModel> resourceCacheList;

        public ResourceCacheStorage()
        {
            if (resourceCacheList == null)
            {
                resourceCacheList = new List<ResourceCacheModel>();
            }
        }

        /// <summary>
        /// 资源标识符插入
        /// </summary>
        /// <param name="cacheModel"></param>
        public void AddResourceModel(ResourceCacheModel cacheModel)
        {
            // ResourceCacheModel does not override Equals, so Contains treats only the same
            // instance as a duplicate. A second model with identical fields is still added.
            if (cacheModel == null || resourceCacheList == null || resourceCacheList.Contains(cacheModel))
            {
                return;
            }

            lock (resourceCacheList)
            {
                resourceCacheList.Add(cacheModel);
            }
        }

        /// <summary>
        /// 资源标识符删除
        /// </summary>
        /// <param name="cacheModel"></param>
        public void RemoveResourceModel(ResourceCacheModel cacheModel)
        {
            if (cacheModel == null || resourceCacheList == null || !resourceCacheList.Contains(cacheModel))
            {
                return;
            }

            lock (resourceCacheList)
            {
                resourceCacheList.Remove(cacheModel);
            }
        }

        public ResourceCacheModel GetCacheModel(string anchorName, string anchorID, string platformID, string roomName)
        {
            if (resourceCacheList == null)
            {
                return null;
            }

            for (int i = 0; i < resourceCacheList.Count; i++)
            {
                ResourceCacheModel dataStructure = resourceCacheList[i];

                // string.Equals compares ordinally and case-sensitively, and two nulls count as
                // equal. SecondStamp, token and ResourceID are ignored, so when several models
                // share the four fields, the one added earliest is returned.
                if (string.Equals(dataStructure.AnchorName, anchorName) && string.Equals(dataStructure.AnchorID, anchorID) && string.Equals(dataStructure.PlatformID, platformID) && string.Equals(dataStructure.RoomName, roomName))
                {
                    return dataStructure;
                }
            }

            return null;
        }
    }
}
