/*
 * Works out where the splash (startup guide) images and configuration are kept, and decides
 * whether the cached splash data needs to be saved again. The images go under the temp directory
 * and the configuration under the application data directory, each in the same three-level
 * subfolder. The cache is reused only when it exists, has the same version as the new model, and
 * every image file it lists is still on disk.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using DanmuPro.ViewBLL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace DanmuPro.Support
{
    /// <summary>
    /// Stateless; both paths are recomputed on every call.
    /// </summary>
    class SplashSupport : ISupport
    {

        /// <summary>
        /// 获取开机向导图片保存路径
        /// </summary>
        internal string GetSplashImageSavePath()
        {
            // Returns whatever DirectoryBLL.CreateFolder gives for the temp-directory path, built
            // from three segments that each pass through Encrypt.TEXT.
            return DirectoryBLL.CreateFolder(System.IO.Path.Combine(DirectoryBLL.TempDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Splash")), FileAttributes.Normal);
        }
        /// <summary>
        /// 获取开机向导配置保存路径
        /// </summary>
        internal string GetSplashConfigSavePath()
        {
            // Same subfolder as the image path, but under the application data directory, so the
            // configuration stays in a different location from the temp images.
            return DirectoryBLL.CreateFolder(System.IO.Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Splash")), FileAttributes.Normal);
        }


        /// <summary>
        /// 是否需要重新保存开机向导缓存
        /// </summary>
        internal bool NeedResaveSplashCache(SplashDisplayModel cache, SplashDisplayModel model)
        {
            // Example: a cache at version 3 with all images present, compared with a model at
            // version 4, gives true. A null cache also gives true, because the && chain stops
            // before reading the cache's list.
            return !(cache != null && this.AllFilesExist(cache.List) && model.Version == cache.Version);
        }
        /// <summary>
        /// Stops at the first image that does not exist; an empty set returns true.
        /// </summary>
        private bool AllFilesExist(ISet<SplashDisplayModel.DisplayCell> list)
        {
            foreach (SplashDisplayModel.DisplayCell d in list)
            {
                if (!FileIO.ExistFile(d.Image))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
