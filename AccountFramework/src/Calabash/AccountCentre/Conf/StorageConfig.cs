/*
 * Builds the score storage paths once, when the type is first used, all under the application data
 * folder.
 */
using CalabashTools;
using System;

namespace Calabash.AccountCentre.Conf 
{
    /// <summary>
    /// 积分存储配置文件
    /// 路径:Cache\AccountFramework\
    /// 文件:score.Json
    /// </summary>
    class StorageConfig : IConfig
    {
        internal static readonly string SCORE_FILE_NAME = Encrypt.TEXT("score.Json");
        /// <summary>
        /// Every other score path in this type and in DataUploadConfig derives from this directory.
        /// </summary>
        internal static readonly string SCORE_FILE_DIRECTORY = System.IO.Path.Combine(new string[]{DirectoryBLL.GetApplicationDataFolder(),Encrypt.TEXT("Calabash"),
                                                                                        Encrypt.TEXT("Service"),Encrypt.TEXT("Cache"),Encrypt.TEXT("AccountFramework")});

        /// <summary>
        /// CopyData and PackData are subfolders of the score directory.
        /// </summary>
        internal static readonly string SCORE_COPY_DATA_DIRECTORY = System.IO.Path.Combine(SCORE_FILE_DIRECTORY, Encrypt.TEXT("CopyData"));
        internal static readonly string SCORE_PACK_DATA_DIRECTORY = System.IO.Path.Combine(SCORE_FILE_DIRECTORY, Encrypt.TEXT("PackData"));

        internal static readonly string SCORE_FILE_FULL_PATH = System.IO.Path.Combine(SCORE_FILE_DIRECTORY, SCORE_FILE_NAME);
        /// <summary>
        /// The log folder repeats the score directory's parts and adds Log, instead of combining
        /// with SCORE_FILE_DIRECTORY.
        /// </summary>
        internal static readonly string LOG_DIRECTIORY = System.IO.Path.Combine(new string[]{DirectoryBLL.GetApplicationDataFolder(),Encrypt.TEXT("Calabash"),
                                                                                        Encrypt.TEXT("Service"),Encrypt.TEXT("Cache"),Encrypt.TEXT("AccountFramework"),Encrypt.TEXT("Log")});
        /// <summary>
        /// The date is read once, when the type is initialized, so the whole process writes under
        /// the folder for its start day.
        /// </summary>
        internal static readonly string LOG_FULL_DIRECTIORY = System.IO.Path.Combine(new string[] { LOG_DIRECTIORY, DateTime.Now.ToString("yyyyMMdd") });

    }
}
