/*
 * Keeps two JSON files under the application data folder, one for speak records and one for speak
 * content, with their paths saved in Settings. Each Init method creates its file only when no path
 * is saved yet, and saves the new path. The Write methods serialize a list to JSON and write it to
 * the file, and the Read methods parse the file back. A path exists only after Init has run or a
 * path was saved earlier.
 */
using static DanmuPro.Model.SpeakSettingModel;
using ReportProcess;
using System;

namespace DanmuPro.BLL
{
    /// <summary>
    /// Stateless helpers; file paths are always taken from Settings or from the caller.
    /// </summary>
    class SpeakBLL
    {
        /// <summary>
        /// 初始化录音json文件
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        internal static bool InitSpeakRecordJsonFile(Settings settings)
        {
            bool isCreated = false;
            string path = settings.FindSpeakRecordPath();
            if (String.IsNullOrEmpty(path))
            {
                // The file name carries the GUID prefix from AppBLL.
                string name = String.Format(CalabashTools.Encrypt.TEXT("speakrecord_{0}.json"), AppBLL.GetGuidPrefix());
                string dir = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory, CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.Encrypt.TEXT("DanmuPro"));
                // Removes earlier files matched by name in the same folder before the new file is
                // created.
                CalabashTools.FileIO.DeleteFileByName(dir, CalabashTools.Encrypt.TEXT("speakrecord"));
                CalabashTools.DirectoryBLL.CreateFolder(dir, System.IO.FileAttributes.Normal);

                // The finished name is passed through Encrypt.TEXT again before it is combined
                // with the folder.
                path = System.IO.Path.Combine(dir, CalabashTools.Encrypt.TEXT(name));
                CalabashTools.FileIO.CreateFile(path);
                if (settings != null)
                {
                    settings.SaveSpeakRecordPath(path);
                }
                isCreated = true;
            }
            return isCreated;
        }

        /// <summary>
        /// 将录音语言数据写入到指定的json文件中
        /// </summary>
        /// <param name="speakRecordElementList"></param>
        /// <param name="jsonFileName"></param>
        /// <returns></returns>
        internal static bool WriteSpeakRecordJsonToFile(RecordElementList speakRecordElementList, string jsonFileName)
        {
            if (speakRecordElementList != null && !String.IsNullOrEmpty(jsonFileName))
            {
                String json = CalabashTools.SerializeJson<RecordElementList>.ConvertJson(speakRecordElementList);
                CalabashTools.FileIO.Write2File(jsonFileName, json, false);
            }
            return true;
        }

        /// <summary>
        /// 从指定文件中读取录音团数据
        /// </summary>
        /// <param name="jsonFileName"></param>
        /// <returns></returns>
        internal static DanmuPro.Model.SpeakSettingModel.RecordElementList ReadSpeakRecord(string jsonFileName)
        {
            if (String.IsNullOrEmpty(jsonFileName))
            { return null; }

            return CalabashTools.SerializeJson<RecordElementList>.Instance(CalabashTools.FileIO.ReadFromFile(jsonFileName, false));
        }

        /// <summary>
        /// 初始发音json文件
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        internal static bool InitSpeakContentJsonFile(Settings settings)
        {
            bool isCreated = false;
            string path = settings.FindSpeakContentPath();
            if (String.IsNullOrEmpty(path))
            {
                string name = String.Format(CalabashTools.Encrypt.TEXT("speakcontent_{0}.json"), AppBLL.GetGuidPrefix());
                string dir = System.IO.Path.Combine(CalabashTools.DirectoryBLL.ApplicationDataDirectory, CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.Encrypt.TEXT("DanmuPro"));
                CalabashTools.FileIO.DeleteFileByName(dir, CalabashTools.Encrypt.TEXT("speakcontent"));
                CalabashTools.DirectoryBLL.CreateFolder(dir, System.IO.FileAttributes.Normal);

                path = System.IO.Path.Combine(dir, CalabashTools.Encrypt.TEXT(name));
                CalabashTools.FileIO.CreateFile(path);
                if (settings != null)
                {
                    settings.SaveSpeakContentPath(path);
                }
                isCreated = true;
            }
            return isCreated;
        }

        /// <summary>
        /// 将发音语言数据写入到指定的json文件中
        /// </summary>
        /// <param name="speakContentElementList"></param>
        /// <param name="jsonFileName"></param>
        /// <returns></returns>
        internal static bool WriteSpeakContentJsonToFile(ContentElementList speakContentElementList, string jsonFileName)
        {
            if (speakContentElementList != null && !String.IsNullOrEmpty(jsonFileName))
            {
                String json = CalabashTools.SerializeJson<ContentElementList>.ConvertJson(speakContentElementList);
                CalabashTools.FileIO.Write2File(jsonFileName, json, false);
            }
            return true;
        }

        /// <summary>
        /// Mirror of ReadSpeakRecord for content lists; an empty name gives null, otherwise the
        /// whole file is parsed as a ContentElementList.
        /// </summary>
        internal static DanmuPro.Model.SpeakSettingModel.ContentElementList ReadSpeakContent(string jsonFileName)
        {
            if (String.IsNullOrEmpty(jsonFileName))
            { return null; }

            return CalabashTools.SerializeJson<ContentElementList>.Instance(CalabashTools.FileIO.ReadFromFile(jsonFileName, false));
        }
    }
}
