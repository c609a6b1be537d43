using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using Calabash.Transport.Client;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calabash.Tools.Model.Protocol;
using System.IO;
using CalabashTools;

namespace DanmuPro.BLL
{
    /// <summary>
    /// Manages blacklist and VIP-list files. Per-room paths are kept as a JSON array of file paths
    /// inside the setting.
    /// </summary>
    internal class ListBLL
    {
        /// <summary>
        /// initialize json file of blacklist
        /// </summary>
        /// <returns></returns>
        internal static bool InitBlacklistJsonFile(Settings settings)
        {
            //
            bool isJsonFileCreated = false;
            //1.read setting
            string filePath = settings.FindBlacklistPath();
            //
            string APP_BLACKLIST_START = "blacklist_";
            //
            string guid = AppBLL.GetGuidPrefix();
            // Example: a prefix "ab12" gives "blacklist_ab12.json".
            string APP_BLACKLIST_END = ".json";
            // The name is rebuilt on every call but only used inside the branch below, when no
            // blacklist path is stored yet.
            string APP_BLACKLIST_FILE_NAME = string.Concat(APP_BLACKLIST_START, guid, APP_BLACKLIST_END);

            //previous empty blacklistJsonFile
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                                Encrypt.TEXT("Calabash"),
                                Encrypt.TEXT("DanmuPro"));
            //if filePath is null or empty, delete previous files and create a new one
            if (string.IsNullOrEmpty(filePath))
            {
                // Runs only when no blacklist path is stored. It removes earlier blacklist files
                // before creating the new one.
                FileIO.DeleteFileByName(folder, Encrypt.TEXT("blacklist"));

                //create dir
                DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
                //
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_BLACKLIST_FILE_NAME));
                //
                FileIO.CreateFile(filePath);
                //
                if (settings != null)
                {
                    // Once stored, the path stops later calls from recreating the file.
                    settings.SaveBlacklistPath(filePath);
                }
                //
                isJsonFileCreated = true;
            }

            // True only if a file was created on this call.
            return isJsonFileCreated;
        }

        /// <summary>
        /// initialize json file of viplist
        /// </summary>
        /// <returns></returns>
        internal static bool InitViplistJsonFile(Settings settings)
        {
            //
            bool isJsonFileCreated = false;
            //1.read setting
            string filePath = settings.FindViplistPath();
            //
            string APP_VIPLIST_START = "viplist_";
            //
            string guid = AppBLL.GetGuidPrefix();
            // Example: a prefix "ab12" gives "viplist_ab12.json".
            string APP_VIPLIST_END = ".json";
            // As for the blacklist, the name is only used when no VIP-list path is stored.
            string APP_VIPLIST_FILE_NAME = string.Concat(APP_VIPLIST_START, guid, APP_VIPLIST_END);

            //previous empty viplist json file
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                                Encrypt.TEXT("Calabash"),
                                Encrypt.TEXT("DanmuPro"));

            //if filePath is null or empty, delete previous files and create a new one
            if (string.IsNullOrEmpty(filePath))
            {
                // Runs only when no VIP-list path is stored. It removes earlier VIP-list files
                // first.
                FileIO.DeleteFileByName(folder, Encrypt.TEXT("viplist"));

                //create dir
                DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
                //
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_VIPLIST_FILE_NAME));
                //
                FileIO.CreateFile(filePath);
                //
                if (settings != null)
                {
                    // After this, calls return false until the stored path is cleared.
                    settings.SaveViplistPath(filePath);
                }
                //
                isJsonFileCreated = true;
            }

            //
            return isJsonFileCreated;
        }


        /// <summary>
        /// initialize viplist file path of current room
        /// </summary>
        /// <returns></returns>
        internal static string InitViplistJsonFilePath(Settings settings, UniqueRoom room)
        {
            //
            string result = string.Empty;
            //indicator of exist file of current room
            if (settings == null || room == null)
            {
                // Empty string when either argument is null. Nothing is read or written in that
                // case.
                return result;
            }
            //json file path
            string filePath = settings.FindViplistPath();
            //
            List<string> VipListFilePathList = SerializeJson<List<string>>.Instance(filePath);
            //
            string APP_VIPLIST_START = "viplist_";
            // Together with the room name, this identifies the room's file.
            string FILE_FOUND = room.PlatformId;
            // Platform id and room name go into the file name unchanged, so both must hold only
            // characters valid in a file name. Because the match below ignores case, rooms whose
            // names differ only in case share one file.
            string FILE_ROOM_NAME = room.RoomName;
            //
            string APP_VIPLIST_END = ".json";
            // Example: platform "p1" and room "r9" give "viplist_p1_r9.json".
            string APP_VIPLIST_FILE_NAME = string.Concat(APP_VIPLIST_START, FILE_FOUND, "_", FILE_ROOM_NAME, APP_VIPLIST_END);
            //

            //previous empty viplist json file
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                                Encrypt.TEXT("Calabash"),
                                Encrypt.TEXT("DanmuPro"));
            //when filePath is null || empty , new an empty list
            if (VipListFilePathList == null)
            {
                //if filePath is null or empty, delete previous files
                if (string.IsNullOrEmpty(filePath))
                {
                    // Old files are deleted only when nothing was stored. A stored value that
                    // fails to parse as a list keeps the files but starts an empty list.
                    FileIO.DeleteFileByName(folder, Encrypt.TEXT("viplist"));
                }

                // The same setting is also written by InitViplistJsonFile with a single path
                // rather than a JSON array. Starting from an empty list, the room's file is always
                // created below and becomes the only entry saved back.
                VipListFilePathList = new List<string>();
            }
            //check whether the file of current room exists
            bool IsFileExist = false;
            // A path is taken as this room's file if its file name equals the room's file name.
            // When several paths match, the last one wins.
            for (int i = 0; i < VipListFilePathList.Count; i++)
            {
                // Null or empty entries are skipped here, but they stay in the list and are
                // written back unchanged.
                string tempFilePath = VipListFilePathList[i];
                //
                if (!string.IsNullOrEmpty(tempFilePath)
                    && string.Equals(Path.GetFileName(tempFilePath), Encrypt.TEXT(APP_VIPLIST_FILE_NAME), StringComparison.OrdinalIgnoreCase))
                {
                    //
                    result = tempFilePath;
                    //
                    IsFileExist = true;
                }

            }

            //if not exist
            if (!IsFileExist)
            {
                //create file
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_VIPLIST_FILE_NAME));
                //create dir
                DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
                //
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_VIPLIST_FILE_NAME));
                //
                FileIO.CreateFile(filePath);
                //
                VipListFilePathList.Add(filePath);
                //
                result = filePath;
                //
            }

            // The whole list, including any newly added path, is written back as JSON on every
            // call, even when nothing changed.
            settings.SaveViplistPath(SerializeJson<List<String>>.ConvertJson(VipListFilePathList));
            //
            return result;
        }
        
        /// <summary>
        /// initialize blacklist file path of current room
        /// </summary>
        /// <returns></returns>
        internal static string InitBlacklistJsonFilePath(Settings settings, UniqueRoom room)
        {
            //
            string result = string.Empty;
            //indicator of exist file of current room
            if (settings == null || room == null)
            {
                // Empty string when either argument is null.
                return result;
            }
            //json file path
            string filePath = settings.FindBlacklistPath();
            //
            List<string> BlackListFilePathList = SerializeJson<List<string>>.Instance(filePath);
            //
            string APP_BLACKLIST_START = "blacklist_";
            // Together with the room name, this identifies the room's file.
            string FILE_FOUND = room.PlatformId;
            // As with the VIP list, the same platform id and room name, compared ignoring case,
            // mean a shared blacklist file.
            string FILE_ROOM_NAME = room.RoomName;
            //
            string APP_BLACKLIST_END = ".json";
            // Example: platform "p1" and room "r9" give "blacklist_p1_r9.json".
            string APP_BLACKLIST_FILE_NAME = string.Concat(APP_BLACKLIST_START, FILE_FOUND, "_", FILE_ROOM_NAME, APP_BLACKLIST_END);
            //

            //previous empty blacklistJsonFile
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                                Encrypt.TEXT("Calabash"),
                                Encrypt.TEXT("DanmuPro"));
            //when filePath is null || empty , new an empty list
            if (BlackListFilePathList == null)
            {
                //if filePath is null or empty, delete previous files
                if (string.IsNullOrEmpty(filePath))
                {
                    // Deletion happens only when the stored value is null or empty. An unparsable
                    // stored value only resets the list.
                    FileIO.DeleteFileByName(folder, Encrypt.TEXT("blacklist"));
                }

                // This setting may instead hold the single path saved by InitBlacklistJsonFile.
                // From an empty list, the room's file is created below, and this list replaces
                // whatever was stored.
                BlackListFilePathList = new List<string>();
            }
            //check whether the file of current room exists
            bool IsFileExist = false;
            // A path matches when its file name equals the room's file name. The last
            // match is used.
            for (int i = 0; i < BlackListFilePathList.Count; i++)
            {
                // Only the file name is compared, not whether the file still exists, so a listed
                // path whose file was removed from disk still counts as found.
                string tempFilePath = BlackListFilePathList[i];
                //
                if (!string.IsNullOrEmpty(tempFilePath)
                    && string.Equals(Path.GetFileName(tempFilePath), Encrypt.TEXT(APP_BLACKLIST_FILE_NAME), StringComparison.OrdinalIgnoreCase))
                {
                    //
                    result = tempFilePath;
                    //
                    IsFileExist = true;
                }

            }

            //if not exist
            if (!IsFileExist)
            {
                //create file
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_BLACKLIST_FILE_NAME));
                //create dir
                DirectoryBLL.CreateFolder(folder, FileAttributes.Normal);
                //
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_BLACKLIST_FILE_NAME));
                //
                FileIO.CreateFile(filePath);
                //
                BlackListFilePathList.Add(filePath);
                //
                result = filePath;
                //
            }

            // The full path list is always re-saved to settings as a JSON array.
            settings.SaveBlacklistPath(SerializeJson<List<String>>.ConvertJson(BlackListFilePathList));
            //
            return result;
        }

        /// <summary>
        /// 读取List列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonFileName"></param>
        /// <returns></returns>
        internal static T ReadList<T>(string jsonFileName)
        {
            // A null or empty file name gives default(T), which is null for reference types,
            // without touching the disk.
            if (string.IsNullOrEmpty(jsonFileName))
            {
                return default(T);
            }

            // The result depends on how SerializeJson handles the text read here, for example an
            // empty file.
            string jsonText = FileIO.ReadFromFile(jsonFileName, false);

            // T must match the shape written by WriteListJsonToFile<T>, since the same
            // SerializeJson<T> converts in both directions.
            T element = SerializeJson<T>.Instance(jsonText);

            // The result is returned as produced, with no null check, so callers must handle an
            // absent value.
            return element;
        }

        /// <summary>
        /// 写入列表： 一次性重写
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ElementList"></param>
        /// <param name="jsonFileName"></param>
        /// <returns></returns>
        internal static bool WriteListJsonToFile<T>(T ElementList, string jsonFileName)
        {
            //convert json
            string json = SerializeJson<T>.ConvertJson(ElementList);
            //write to file
            FileIO.Write2File(jsonFileName, json, false);
            // Always true. A failure in the write is not reported through this value.
            return true;
        }

        /// <summary>
        /// 名单类型
        /// </summary>
        public enum ListType
        {
            /// <summary>
            /// Values are ordinal, so reordering them changes the meaning of any stored number.
            /// </summary>
            BlackList,//黑名单
            /// <summary>
            /// BlackList is 0 and VipList is 1. Adding new members after this one keeps both stored
            /// values stable.
            /// </summary>
            VipList,//贵宾名单
        }
    }
}
