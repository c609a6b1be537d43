/*
 * Fixed settings for a separate data upload process: buffer size, shared-memory and process names,
 * a resident sleep interval, cache file paths and two endpoints.
 */
using CalabashTools;
using System;
using System.IO;
using System.Net.Sockets;

namespace Calabash.AccountCentre.Conf
{
    public class DataUploadConfig
    {
        #region unchangeable
        /// <summary>
        /// 1024 × 40 = 40960 bytes.
        /// </summary>
        internal const int BUF_SIZE = 1024 * 40;
        internal static readonly string CELL_SHARE_MEMORY_NAME = Encrypt.TEXT("Data2SH");

        internal static readonly string DATAUPLOAD_EXE_NAME = Encrypt.TEXT("DataUpload.exe");
        internal static readonly string DATAUPLOAD_PROCESS_NAME = Encrypt.TEXT("DataUpload");

        /// <summary>
        /// TimeSpan gives 600000 milliseconds for 10 minutes; the value is computed once, when the
        /// type is first used.
        /// </summary>
        internal static readonly int RESIDENT_THREAD_SLEEP_TIME = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;

        internal static readonly string CLIENT_ID = Encrypt.TEXT("www");

        internal static readonly string TYPE = Encrypt.TEXT("integral");//积分贴底


        internal static readonly string DATAUPLOAD_FILE_DIRECTORY = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataUpload");

        /// <summary>
        /// These paths build on StorageConfig's directories, so reading them first initializes
        /// StorageConfig's static fields.
        /// </summary>
        internal static readonly string DATAUPLOAD_CAHCE_FILEPATH = Path.Combine(StorageConfig.SCORE_COPY_DATA_DIRECTORY, Encrypt.TEXT("ResourceCache"));
        internal static readonly string CHECKTIME_CAHCE_FILEPATH = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Encrypt.TEXT("CheckTimeCache"));
        /// <summary>
        /// An app setting under this key takes precedence. The built-in address is used only when
        /// the key is absent; an empty value is kept as it is.
        /// </summary>
        internal static readonly string DATA_UPLOAD_CHECK = System.Configuration.ConfigurationManager.AppSettings["DATA_UPLOAD_CHECK"] ?? string.Format("http://cloud.example/check");
        internal static readonly string DATA_UPLOAD_CONFIG_URL = System.Configuration.ConfigurationManager.AppSettings["DATA_UPLOAD_CONFIG_URL"] ?? "http://update.example/signin/ctrol.php";
        internal const string TypeStatus = "1";
        internal const string TypeConfig = "2";
        internal const string ResquestStart = "1";
        #endregion
    }
}
