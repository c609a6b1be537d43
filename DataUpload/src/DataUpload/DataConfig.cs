using CalabashTools;

namespace DataUpload
{
    /// <summary>
    /// 数据上传配置类
    /// </summary>
    public class DataConfig
    {
        internal static readonly string CELL_SHARE_MEMORY_NAME = Encrypt.TEXT("Data2SH");
        /// <summary>
        /// Every shared-memory read copies this many bytes, so the record must fit within 40960
        /// bytes.
        /// </summary>
        internal const int BUF_SIZE = 40960;
        internal static readonly string DATA_UPLOAD_NAME = Encrypt.TEXT("DataUpload");
        internal static readonly int CELL_PACKET_NUMBER = 80;
        /// <summary>
        /// 68157440 bytes is 65 MB (65 × 1048576).
        /// </summary>
        internal const int MAX_DATA_SIZE = 68157440;
        /// <summary>
        /// 60000 ms is one minute.
        /// </summary>
        internal const int FAIL_TRY_TIME = 60000;
        internal static readonly string CLIENT_ID = Encrypt.TEXT("www");
        internal static readonly string TYPE = Encrypt.TEXT("integral");
        /// <summary>
        /// Sent as the t query value when the upload interval is fetched.
        /// </summary>
        internal const string TypeConfig = "2";

        /// <summary>
        /// Not readonly, so it can be changed at run time.
        /// </summary>
        internal static int SEND_SLEEP_TIME = 10;
        /// <summary>
        /// 180000 ms is three minutes.
        /// </summary>
        internal static int SEND_SLEEP_TIME_OVER_MAX = 180000;
        /// <summary>
        /// The copy, pack and check-time paths all sit under the same AccountFramework cache folder
        /// in the application data folder.
        /// </summary>
        internal static readonly string SCORE_COPY_DATA_DIRECTORY =
            System.IO.Path.Combine(DirectoryBLL.GetApplicationDataFolder(),
            Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Cache"), Encrypt.TEXT("AccountFramework"), Encrypt.TEXT("CopyData")); //数据上传复制文件的目录
        /// <summary>
        /// This cache path lies inside the copy directory, so clearing that directory also removes
        /// it.
        /// </summary>
        internal static readonly string DATAUPLOAD_CAHCE_FILEPATH =
            System.IO.Path.Combine(SCORE_COPY_DATA_DIRECTORY, Encrypt.TEXT("ResourceCache")); //数据上传复制文件的缓存
        internal static readonly string SCORE_PACK_DATA_DIRECTORY =
            System.IO.Path.Combine(DirectoryBLL.GetApplicationDataFolder(),
            Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Cache"), Encrypt.TEXT("AccountFramework"), Encrypt.TEXT("PackData")); //数据上传打包数据的目录   

        internal static readonly string CHECKTIME_CAHCE_FILEPATH =
            System.IO.Path.Combine(DirectoryBLL.GetApplicationDataFolder(),
            Encrypt.TEXT("Calabash"), Encrypt.TEXT("Service"), Encrypt.TEXT("Cache"), Encrypt.TEXT("AccountFramework"), Encrypt.TEXT("CheckTimeCache")); //数据上传检查时间的缓存 

        /// <summary>
        /// Logs go under the personal folder, not the application data folder used for caches.
        /// </summary>
        internal static readonly string LOG_PATH = System.IO.Path.Combine(DirectoryBLL.GetPersonalFolder(), Encrypt.TEXT("Calabash"), Encrypt.TEXT("Log"), Encrypt.TEXT("DataUpload"));

        internal static readonly string DATA_UPLOAD_UPLOAD = string.Format("http://cloud.upload.example/upload");
        internal static readonly string DATA_UPLOAD_CHECK = string.Format("http://cloud.upload.example/check");

        internal static readonly string DATA_UPLOAD_CONFIG_URL = "http://config.upload.example/signin/ctrol.php";
        internal static readonly string DATA_UPLOAD_CHECK_DOMAIN = "http://check.upload.example:36431/tmp/";
        /// <summary>
        /// The state and audit URLs are built from the check domain, so changing the domain moves
        /// both.
        /// </summary>
        internal static readonly string DATA_UPLOAD_CHECK_STATE_URL = DATA_UPLOAD_CHECK_DOMAIN + "signin/state.php";
        internal static readonly string DATA_UPLOAD_CHECK_TOTAL_URL = DATA_UPLOAD_CHECK_DOMAIN + "signin/audit.php";
    }
}
