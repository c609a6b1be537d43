/*
 * Searches local disks for directories that contain every file of one of several fixed file lists,
 * and reports each match with a Type. LoopDefaultDirectory tests a fixed set of candidate folders
 * on every drive without descending into them. LoopFullDirectory walks every drive tree. Both feed
 * LoopDirectory, which runs CheckDirectory and IsOBSDirectory on each directory and appends new
 * hits to one shared list. Visited paths and hits leave through the two delegates while the walk
 * runs, and the static FindOBSWindow.isStop flag is read at every directory so a caller can abort
 * a walk in progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalabashTools;
using Calabash.Dialog;

namespace DanmuPro.BLL
{
    public class FindOBSBLL
    {
        /// <summary>
        /// 输出代理
        /// </summary>
        public delegate void OutputDirectoryDelegate(string message);
        /// <summary>
        /// Receives a FindedDirectory once per newly found path, right after LoopDirectory adds it
        /// to the list, so a listener sees hits while the walk is still going.
        /// </summary>
        public delegate void ResultDirectoryDelegate(FindedDirectory f);

        /// <summary>
        /// IsOBSDirectory reports a list's variant only when every entry exists directly inside the
        /// tested directory. A single missing entry rules that variant out.
        /// </summary>
        public static string[] obsClassicalFileListx86 = new string[]{
            Encrypt.TEXT("OBS.exe"),
            Encrypt.TEXT("libx264-146.dll"),
            Encrypt.TEXT("OBSApi.dll"),
            Encrypt.TEXT("ObsNvenc.dll"),
            Encrypt.TEXT("QSVHelper.exe")
        };

        public static string[] obsClassicalFileListx64 = new string[]{
            Encrypt.TEXT("OBS.exe"),
            Encrypt.TEXT("libx264-146.dll"),
            Encrypt.TEXT("OBSApi.dll"),
            Encrypt.TEXT("ObsNvenc.dll"),
            Encrypt.TEXT("QSVHelper.exe")
        };

        public static string[] obsStudioFileListx86 = new string[]{
            Encrypt.TEXT("obs32.exe"),
            Encrypt.TEXT("libEGL.dll"),
            Encrypt.TEXT("obs-frontend-api.dll"),
            Encrypt.TEXT("obsglad.dll"),
            Encrypt.TEXT("Qt5Core.dll")
        };

        /// <summary>
        /// The literals differ from the x86 studio list only in the first entry, so a folder
        /// holding both executables satisfies both lists. IsOBSDirectory then reports xOBSS86,
        /// because that list is tested first.
        /// </summary>
        public static string[] obsStudioFileListx64 = new string[]{
            Encrypt.TEXT("obs64.exe"),
            Encrypt.TEXT("libEGL.dll"),
            Encrypt.TEXT("obs-frontend-api.dll"),
            Encrypt.TEXT("Obsglad.dll"),
            Encrypt.TEXT("Qt5Core.dll")
        };

        /// <summary>
        /// pandaTool and haibo share their last four literals with the classical list and differ
        /// only in the first entry. A match on either one yields Type.xOther86.
        /// </summary>
        public static string[] pandaTool = new string[]{
            Encrypt.TEXT("PandaTool.exe"),
            Encrypt.TEXT("libx264-146.dll"),
            Encrypt.TEXT("OBSApi.dll"),
            Encrypt.TEXT("ObsNvenc.dll"),
            Encrypt.TEXT("QSVHelper.exe")
        };

        public static string[] haibo = new string[]{
            Encrypt.TEXT("Haibo.exe"),
            Encrypt.TEXT("libx264-146.dll"),
            Encrypt.TEXT("OBSApi.dll"),
            Encrypt.TEXT("ObsNvenc.dll"),
            Encrypt.TEXT("QSVHelper.exe")
        };

        /// <summary>
        /// IsOBSDirectory returns InExsited for a null or nonexistent directory. It returns
        /// UnFinded for a recycle-bin path, for no complete file set, or when an exception occurs
        /// while testing.
        /// </summary>
        public enum Result
        {
            Finded = 1,
            UnFinded = 2,
            InExsited = 3
        }

        /// <summary>
        /// Unknown is assigned only when a classical-list match cannot have its executable's
        /// bitness read.
        /// </summary>
        public enum Type
        {
            Unknown = -1,
            xOBSC86 = 0,//OBS经典32
            xOBSC64 = 1,//OBS经典64
            xOBSS86 = 2,//OBSS32
            xOBSS64 = 3,//OBSS64
            xOther86 = 4//其他
        }

        /// <summary>
        /// path holds DirectoryInfo.FullName. LoopDirectory compares it with exact, case-sensitive
        /// string equality to skip repeated hits.
        /// </summary>
        public class FindedDirectory
        {
            public string path;
            public Type type;

            public FindedDirectory(string path, Type type)
            {
                this.path = path;
                this.type = type;
            }
        }

        /// <summary>
        /// 检查已知正常路径
        /// </summary>
        public static List<FindedDirectory> LoopDefaultDirectory(OutputDirectoryDelegate outputDirectoryDelegate, ResultDirectoryDelegate resultDirectoryDelegate)
        {
            //1.加上可能的位置
            List<string> preDirs = new List<string>();
            // In a 32-bit process on 64-bit Windows, ProgramFiles resolves to the (x86) folder.
            // The Replace maps it back to the native folder, so dir1 and dir2 name different
            // places.
            string dir1 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(Encrypt.TEXT("Program Files (x86)"),Encrypt.TEXT("Program Files"));
            // Each of the five base folders contributes itself plus six fixed subfolders, giving 5
            // × 7 = 35 candidates before the drive expansion.
            preDirs.Add(dir1);
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("OBS")));
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("DormeLor\\OBSMgr\\resources\\tools\\OBS")));
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("obs-studio\\bin\\32bit")));
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("obs-studio\\bin\\64bit")));
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("PandaTool\\bin")));
            preDirs.Add(Path.Combine(dir1, Encrypt.TEXT("Haibo")));
            string dir2 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            preDirs.Add(dir2);
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("OBS")));
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("DormeLor\\OBSMgr\\resources\\tools\\OBS")));
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("obs-studio\\bin\\32bit")));
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("obs-studio\\bin\\64bit")));
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("PandaTool\\bin")));
            preDirs.Add(Path.Combine(dir2, Encrypt.TEXT("Haibo")));
            string dir3 = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            preDirs.Add(dir3);
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("OBS")));
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("DormeLor\\OBSMgr\\resources\\tools\\OBS")));
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("obs-studio\\bin\\32bit")));
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("obs-studio\\bin\\64bit")));
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("PandaTool\\bin")));
            preDirs.Add(Path.Combine(dir3, Encrypt.TEXT("Haibo")));
            string dir4 = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            preDirs.Add(dir4);
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("OBS")));
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("DormeLor\\OBSMgr\\resources\\tools\\OBS")));
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("obs-studio\\bin\\32bit")));
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("obs-studio\\bin\\64bit")));
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("PandaTool\\bin")));
            preDirs.Add(Path.Combine(dir4, Encrypt.TEXT("Haibo")));
            string dir5 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            preDirs.Add(dir5);
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("OBS")));
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("DormeLor\\OBSMgr\\resources\\tools\\OBS")));
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("obs-studio\\bin\\32bit")));
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("obs-studio\\bin\\64bit")));
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("PandaTool\\bin")));
            preDirs.Add(Path.Combine(dir5, Encrypt.TEXT("Haibo")));
            //2.可能的盘符
            string systemRoot = Environment.SystemDirectory.Substring(0, 3);
            List<string> preDirsOtherPrefixList = new List<string>();
            string[] preLogicalDrives = Directory.GetLogicalDrives();
            // Every non-system drive gets a copy of all 35 candidates with the system root swapped
            // for its own root. With drives C:\, D:\ and E:\ and system drive C:, the list grows
            // from 35 to 35 + 2 × 35 = 105.
            for (int i = 0; i < preLogicalDrives.Length; i++)
            {
                if (preLogicalDrives[i] != systemRoot)
                {
                    for (int j = 0; j < preDirs.Count; j++)
                    {
                        // Replace swaps every occurrence, and a candidate that does not contain
                        // systemRoot is copied unchanged. The list can therefore hold duplicate
                        // paths. LoopDirectory's path check keeps them out of the results, but
                        // such a directory is tested again.
                        preDirsOtherPrefixList.Add((preDirs[j]).Replace(systemRoot, preLogicalDrives[i]));
                    }
                }
            }    
            // Copies are collected in a separate list and appended only afterward, so preDirs does
            // not grow while the inner loop reads preDirs.Count.
            preDirs.AddRange(preDirsOtherPrefixList);
            //3.遍历文件夹
            List<FindedDirectory> findedDirectorys = new List<FindedDirectory>();
            for (int i = 0; i < preDirs.Count; i++)
            {
                // isRecursion is false, so only each candidate itself is tested, never its
                // subfolders. Candidates that do not exist are skipped inside LoopDirectory.
                LoopDirectory(new DirectoryInfo(preDirs[i]), ref findedDirectorys, outputDirectoryDelegate, resultDirectoryDelegate, false);
            }
            return findedDirectorys;
        }

        /// <summary>
        /// 检查全路径
        /// </summary>
        public static List<FindedDirectory> LoopFullDirectory(OutputDirectoryDelegate outputDirectoryDelegate, ResultDirectoryDelegate resultDirectoryDelegate)
        {
            // The same list is passed by ref through every recursive call, so it gathers hits from
            // all drives in visit order.
            List<FindedDirectory> findedDirectorys = new List<FindedDirectory>();
            string[] logicalDrives = Directory.GetLogicalDrives();
            for (int i = 0; i < logicalDrives.Length; i++)
            {
                // Each drive root is walked depth first with recursion on. A root whose
                // DirectoryInfo.Exists is false is skipped.
                LoopDirectory(new DirectoryInfo(logicalDrives[i]), ref findedDirectorys, outputDirectoryDelegate, resultDirectoryDelegate);
            }
            return findedDirectorys;
        }

        /// <summary>
        /// 确定目录
        /// 用于广播
        /// </summary>
        public static Result CheckDirectory(DirectoryInfo directoryInfo, out FindedDirectory Directory, OutputDirectoryDelegate outputDirectoryDelegate)
        {
            // Directory starts as null, and IsOBSDirectory assigns it only on Finded, so callers
            // see null for every other outcome.
            Directory = null;
            // The output delegate is called directly before the test, so it must not be null, and
            // it reports every visited directory, matched or not. An exception it throws reaches
            // LoopDirectory's outer catch, which abandons that directory and its subtree.
            outputDirectoryDelegate(directoryInfo.FullName);
            return IsOBSDirectory(directoryInfo, ref Directory);
        }

        /// <summary>
        /// 确定目录
        /// 用于广播
        /// </summary>
        public static Result IsOBSDirectory(DirectoryInfo directoryInfo, ref FindedDirectory Directory)
        {
            // A null or missing directory returns InExsited without assigning Directory.
            if (directoryInfo == null || !directoryInfo.Exists)
            {
                return Result.InExsited;
            }
            // The test runs on the upper-cased full path, so the recycle-bin marker is caught at
            // any depth and in any letter case.
            if (directoryInfo.FullName.ToUpper().Contains(Encrypt.TEXT("$RECYCLE.BIN")))
            {
                return Result.UnFinded;
            }
            // Any exception from the file checks or the bitness probe is swallowed, and the method
            // falls through to UnFinded.
            try
            {
                // Each list is tested independently of the others, and each loop stops at the
                // first missing file.
                bool isOBSClassicalFilex86 = true;
                for (int i = 0; i < obsClassicalFileListx86.Length; i++)
                {
                    if (!File.Exists(Path.Combine(directoryInfo.FullName, obsClassicalFileListx86[i])))
                    {
                        isOBSClassicalFilex86 = false;
                        break;
                    }
                }
                bool isOBSStudioFilex86 = true;
                for (int i = 0; i < obsStudioFileListx86.Length; i++)
                {
                    if (!File.Exists(Path.Combine(directoryInfo.FullName, obsStudioFileListx86[i])))
                    {
                        isOBSStudioFilex86 = false;
                        break;
                    }
                }
                bool isOBSStudioFilex64 = true;
                for (int i = 0; i < obsStudioFileListx64.Length; i++)
                {
                    if (!File.Exists(Path.Combine(directoryInfo.FullName, obsStudioFileListx64[i])))
                    {
                        isOBSStudioFilex64 = false;
                        break;
                    }
                }
                //特殊版
                bool isPandaTool = true;
                for (int i = 0; i < pandaTool.Length; i++)
                {
                    if (!File.Exists(Path.Combine(directoryInfo.FullName, pandaTool[i])))
                    {
                        isPandaTool = false;
                        break;
                    }
                }
                bool isHaibo = true;
                for (int i = 0; i < haibo.Length; i++)
                {
                    if (!File.Exists(Path.Combine(directoryInfo.FullName, haibo[i])))
                    {
                        isHaibo = false;
                        break;
                    }
                }
                //特殊
                bool isOther = (isPandaTool || isHaibo);
                if (isOBSClassicalFilex86 || isOBSStudioFilex86 || isOBSStudioFilex64 || isOther)
                {
                    // The branch order sets precedence. A directory matching several lists gets
                    // the first true flag here: classical, then studio x86, then studio x64, then
                    // the pandaTool/haibo case.
                    if (isOBSClassicalFilex86)
                    {
                        // Bitness comes from probing the first entry of the classical list. A null
                        // probe result still returns Finded, but with Type.Unknown.
                        bool? is64Bit = PCInfoBLL.UnmanagedDllIs64Bit(Path.Combine(directoryInfo.FullName, obsClassicalFileListx86[0]));
                        Directory = new FindedDirectory(directoryInfo.FullName, is64Bit.HasValue ? (is64Bit.Value ? Type.xOBSC64 : Type.xOBSC86) : Type.Unknown);
                        return Result.Finded;
                    }
                    else if (isOBSStudioFilex86)
                    {
                        Directory = new FindedDirectory(directoryInfo.FullName, Type.xOBSS86);
                        return Result.Finded;
                    }
                    else if (isOBSStudioFilex64)
                    {
                        Directory = new FindedDirectory(directoryInfo.FullName, Type.xOBSS64);
                        return Result.Finded;
                    }
                    else if (isOther)
                    {
                        Directory = new FindedDirectory(directoryInfo.FullName, Type.xOther86);
                        return Result.Finded;
                    }
                }
            }
            catch (Exception)
            {

            }
            return Result.UnFinded;
        }

        /// <summary>
        /// 遍历每个目录
        /// </summary>
        public static void LoopDirectory(DirectoryInfo info, ref List<FindedDirectory> findedDirectorys, OutputDirectoryDelegate outputDirectoryDelegate, ResultDirectoryDelegate resultDirectoryDelegate, bool isRecursion = true)
        {
            try
            {
                // The flag is checked on entry to every call, so once it is set each pending
                // recursive call returns at once and the walk unwinds without testing further
                // directories.
                if (FindOBSWindow.isStop)
                {
                    return;
                }
                if (info != null && info.Exists)
                {
                    FindedDirectory f;
                    if (CheckDirectory(info, out f, outputDirectoryDelegate) == Result.Finded && f != null)
                    {
                        // This is a linear scan by exact path: with n hits already found, each new
                        // hit costs n comparisons.
                        bool isExsited = false;
                        foreach (var item in findedDirectorys)
                        {
                            if (item.path == f.path)
                            {
                                isExsited = true;
                                break;
                            }
                        }
                        if (!isExsited)
                        {
                            findedDirectorys.Add(f);
                            // The delegate fires only for paths not already listed, so a directory
                            // reached twice is reported once.
                            resultDirectoryDelegate(f);
                        }
                    }
                    // This inner try guards only the subfolder listing. If GetDirectories throws,
                    // for example on access denied, the directory itself has already been tested
                    // and only its subfolders are skipped.
                    try
                    {
                        if (isRecursion)
                        {
                            foreach (DirectoryInfo item in info.GetDirectories())
                            {
                                bool isRecycleBin = false;
                                // Recycle-bin subfolders are never descended into, so nothing
                                // inside them is tested.
                                if (item.FullName.ToUpper().Contains(Encrypt.TEXT("$RECYCLE.BIN")))
                                {
                                    isRecycleBin = true;
                                }
                                if (!isRecycleBin)
                                {
                                    //递归
                                    LoopDirectory(item, ref findedDirectorys, outputDirectoryDelegate, resultDirectoryDelegate);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
