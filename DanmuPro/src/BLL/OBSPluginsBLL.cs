/*
 * Copies bundled plugin files into the OBS Classic and OBS Studio installs named in an
 * OBSDirectoryList, on a background worker, and on Windows 7 also copies the bundled
 * chrome_elf.dll into system folders once. HandleOBSPlugins starts the worker, which runs
 * HandlePlugins and then HandleChromeDLL. An exception from either ends the work and is only
 * logged. HandlePlugins picks a source folder for each install and architecture and hands it to
 * HandleFile. HandleFile mirrors every file under that folder onto the destination tree through
 * CopyFile. CopyFile writes only missing or hash-differing files and keeps a replaced file as a
 * ".old" sibling.
 */
using Calabash.Dialog.Model;
using CalabashTools;
using DanmuPro.Log;
using DanmuPro.Model.Settings;
using DanmuPro.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace DanmuPro.BLL
{
    /// <summary>
    /// OBS插件动态加载
    /// </summary>
    public class OBSPluginsBLL
    {
        /// <summary>
        /// 支持的OBSS最小版本 低于这个版本，需要清理游戏捕获的钩子缓存
        /// </summary>
        private static readonly string MinSupportOBSSVersion = "27.1.0";

        /// <summary>
        /// Returns as soon as the worker is started; callers get no completion signal, and failures
        /// surface only in the log.
        /// </summary>
        public static void HandleOBSPlugins(OBSDirectoryList sceneSetting)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (e, v) =>
            {
                try
                {
                    // Plugins are copied first; if HandlePlugins throws, the Windows 7 DLL step
                    // below is skipped for this run.
                    HandlePlugins(sceneSetting);//处理OBS插件
                                                //win7特殊处理
                    HandleChromeDLL(sceneSetting);
                }
                catch (Exception ex)
                {
                    Logger.Instance().LogFindOBSError("Exception:" + ex.Message, "DanmuPro.OBSPluginsBLL", "HandleOBSPlugins");
                }
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs only when OSVersionBLL.Name contains "Windows 7"; the persisted ChromeCopyFlagModel
        /// makes the copy happen once across runs.
        /// </summary>
        private static void HandleChromeDLL(OBSDirectoryList sceneSetting)
        {
            var flagModel = new ChromeCopyFlagModel();
            flagModel.Deserialize();
            if (OSVersionBLL.Name.Contains("Windows 7"))
            {
                var basePath = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSC"));
                var x86ChromePath = Path.Combine(basePath, Encrypt.TEXT("Win32"), Encrypt.TEXT("CLRHostPlugin"), Encrypt.TEXT("CLRBrowserSourcePlugin"), Encrypt.TEXT("chrome_elf.dll"));
                var x64ChromePath = Path.Combine(basePath, Encrypt.TEXT("x64"), Encrypt.TEXT("CLRHostPlugin"), Encrypt.TEXT("CLRBrowserSourcePlugin"), Encrypt.TEXT("chrome_elf.dll"));
                // On a 64-bit OS the Win32 DLL goes to the SystemX86 folder and the x64 DLL to the
                // Windows folder; on 32-bit only the Win32 DLL is copied, into the System folder.
                if (PCInfoBLL.Is64BitOperatingSystem())
                {
                    string sysPath = System.Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
                    string winPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                    var x86ChromeCopyPath = Path.Combine(sysPath, Encrypt.TEXT("chrome_elf.dll"));
                    var x64ChromeCopyPath = Path.Combine(winPath, Encrypt.TEXT("chrome_elf.dll"));
                    if (!flagModel.Copyed)
                    {
                        CopyFile(x86ChromePath, x86ChromeCopyPath);
                        CopyFile(x64ChromePath, x64ChromeCopyPath);
                        // Setting and saving the flag after the copy calls means later runs skip
                        // this block, even when CopyFile returned early for a missing source.
                        flagModel.Copyed = true;
                        flagModel.Save();
                    }
                }
                else
                {
                    string sysPath = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
                    var x86ChromeCopyPath = Path.Combine(sysPath, Encrypt.TEXT("chrome_elf.dll"));
                    if (!flagModel.Copyed)
                    {
                        CopyFile(x86ChromePath, x86ChromeCopyPath);
                        flagModel.Copyed = true;
                        flagModel.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Each of the four install paths (Classic x86/x64, Studio x86/x64) is handled only when it
        /// is non-empty. Each is independent, except that the Studio x64 branch reads hasOBSBrowser
        /// from the x86 branch.
        /// </summary>
        private static void HandlePlugins(OBSDirectoryList sceneSetting)
        {
            if (!string.IsNullOrEmpty(sceneSetting.OBSClassical.x86))
            {
                string sourcePath = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSC"), Encrypt.TEXT("Win32"));
                // Classic targets the install's Plugins subfolder; HandleFile silently skips it if
                // that folder does not exist.
                string destPath = Path.Combine(sceneSetting.OBSClassical.x86, Encrypt.TEXT("Plugins"));
                HandleFile(sourcePath, destPath);
            }

            if (!string.IsNullOrEmpty(sceneSetting.OBSClassical.x64))
            {
                string sourcePath = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Plugins"), Encrypt.TEXT("OBSC"), Encrypt.TEXT("x64"));
                string destPath = Path.Combine(sceneSetting.OBSClassical.x64, Encrypt.TEXT("Plugins"));
                HandleFile(sourcePath, destPath);
            }
            var hasOBSBrowser = false;
            if (!string.IsNullOrEmpty(sceneSetting.OBSStudio.x86))
            {
                string sourcePath = Path.Combine(DirectoryBLL.CurrentDirectory, "Resource", "Plugins", "OBSS");

                string obsVersion = FileVersionInfo.GetVersionInfo(Path.Combine(sceneSetting.OBSStudio.x86, "obs32.exe")).FileVersion;
                // Example: FileVersion "28.0.0" compares at or above "27.1.0", so the source
                // becomes OBSS\x32_New and the hook folders are cleared first.
                var compareResult = string.Compare(obsVersion, MinSupportOBSSVersion);
                var x86 = compareResult >= 0 ? "x32_New" : "x32";
                var path = Path.Combine(sourcePath, x86);
                Logger.Instance().LogFindOBSInfo("obsPath:" + sceneSetting.OBSStudio.x86 + " obsVersion:" + obsVersion + " sourcePath:" + path, "DanmuPro.OBSPluginsBLL", "HandlePlugins");
                if (compareResult >= 0)
                {
                    ClearHookCache();
                }

                // Two levels up from the executable folder, e.g. C:\obs\bin\32bit gives C:\obs, so
                // the source tree's layout is mirrored from the install root.
                var destPath = new DirectoryInfo(sceneSetting.OBSStudio.x86).Parent.Parent.FullName;
                HandleFile(path, destPath);

                // Every "bin" in the path is replaced, e.g. C:\obs\bin\32bit becomes
                // C:\obs\obs-plugins\32bit, which is where obs-browser.dll is looked for.
                var cefPath = sceneSetting.OBSStudio.x86.Replace("bin", "obs-plugins");
                if (FileIO.ExistFile(Path.Combine(cefPath, "obs-browser.dll")))
                {
                    HandleFile(Path.Combine(sourcePath, "Cef_P_40_x32"), cefPath);
                }
                else
                {
                    // Marks that the x86 branch already found obs-browser.dll missing, so the x64
                    // branch does not post its own dispatcher callback as well.
                    hasOBSBrowser = true;
                    App.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                    {
                    }));
                }
            }

            // Same steps as the x86 branch, but it reads obs64.exe and uses the x64 folder names.
            if (!string.IsNullOrEmpty(sceneSetting.OBSStudio.x64))
            {
                string sourcePath = Path.Combine(DirectoryBLL.CurrentDirectory, "Resource", "Plugins", "OBSS");

                string obsVersion = FileVersionInfo.GetVersionInfo(Path.Combine(sceneSetting.OBSStudio.x64, "obs64.exe")).FileVersion;
                var compareResult = string.Compare(obsVersion, MinSupportOBSSVersion);
                var x64 = compareResult >= 0 ? "x64_New" : "x64";
                var path = Path.Combine(sourcePath, x64);
                Logger.Instance().LogFindOBSInfo("obsPath:" + sceneSetting.OBSStudio.x64 + " obsVersion:" + obsVersion + " sourcePath:" + path, "DanmuPro.OBSPluginsBLL", "HandlePlugins");
                if (compareResult >= 0)
                {
                    ClearHookCache();
                }
                var destPath = new DirectoryInfo(sceneSetting.OBSStudio.x64).Parent.Parent.FullName;
                HandleFile(path, destPath);

                var cefPath = sceneSetting.OBSStudio.x64.Replace("bin", "obs-plugins");
                if (FileIO.ExistFile(Path.Combine(cefPath, Encrypt.TEXT("obs-browser.dll"))))
                {
                    HandleFile(Path.Combine(sourcePath, Encrypt.TEXT("Cef_P_40_x64")), cefPath);
                    return;
                }
                if (!hasOBSBrowser)
                {
                    App.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                    {
                    }));
                }
            }
        }

        /// <summary>
        /// 清理游戏捕获的钩子缓存
        /// </summary>
        private static void ClearHookCache()
        {
            // GetLogicalDrives yields roots such as "C:\", so each candidate is
            // <root>ProgramData\calabash-hook.
            foreach (var drive in Environment.GetLogicalDrives())
            {
                var path = Path.Combine(drive, "ProgramData", "calabash-hook");
                if (DirectoryBLL.DirectoryExsits(path))
                {
                    // Only the folder's contents are removed. A failure is logged per drive, and
                    // the loop goes on to the next drive.
                    try
                    {
                        FileIO.DelectDirChild(path);
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance().LogFindOBSError("Exception:" + ex.Message, "DanmuPro.OBSPluginsBLL", "ClearHookCache");
                    }

                }
            }
        }

        /// <summary>
        /// Nothing is copied unless the destination directory already exists, so absent installs or
        /// plugin folders are left untouched.
        /// </summary>
        public static void HandleFile(string sourcePath, string destPath)
        {
            if (!DirectoryBLL.DirectoryExsits(destPath))
            {
                return;
            }
            // If the listing returns null, the method ends without copying.
            List<FileInfo> fileList = FileIO.ListAllFiles(sourcePath);
            if (fileList != null)
            {
                foreach (var item in fileList)
                {
                    // The source prefix is swapped for the destination, e.g. <src>\data\a.dll
                    // becomes <dest>\data\a.dll, keeping subfolders.
                    string destFilePath = item.FullName.Replace(sourcePath, destPath);
                    CopyFile(item.FullName, destFilePath);
                }
            }
        }

        /// <summary>
        /// A missing source is a no-op. An existing destination is overwritten only when its MD5
        /// differs from the source's.
        /// </summary>
        public static void CopyFile(string sourceFile, string destFile)
        {
            if (!FileIO.ExistFile(sourceFile))
            {
                return;
            }
            // Clears any ".old" left by an earlier run so the rename below has a free name.
            FileIO.DeleteFile(destFile + Encrypt.TEXT(".old"));
            //如果已经存在则判断md5
            if (FileIO.ExistFile(destFile))
            {
                var sourceMd5 = MD5.Md5File2(sourceFile);
                var destMd5 = MD5.Md5File2(destFile);
                //MD5不相等 说明文件被修改 重命名原先obs的文件 复制新的文件
                if (!sourceMd5.Equals(destMd5))
                {
                    // Renaming before copying keeps the install's previous file recoverable next
                    // to the new one.
                    FileIO.RenameFile(destFile, destFile + Encrypt.TEXT(".old"));//重命名文件
                    FileIO.CopyFile2(sourceFile, destFile);//复制文件
                }
            }
            else
            {
                //直接复制文件
                FileIO.CopyFile2(sourceFile, destFile);
            }
        }
    }
}
