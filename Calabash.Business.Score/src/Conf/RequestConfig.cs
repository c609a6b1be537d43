/*
 * String constants naming the request types. Most of them equal the literal that a request or
 * factor class returns from its Type property. The classes return their own literals rather than
 * using these constants, so each pair only stays equal while both are edited together.
 */
namespace Calabash.Business.Score.Conf
{
    /// <summary>
    /// 请求配置
    /// </summary>
    public class RequestConfig
    {
        #region 请求类型列表
 
        public const string SIGNIN_HISTORY_REQUEST = "SignInHistoryRequest";
        public const string SIGNIN_DATE_FACTOR = "SignInDateFactor";
        public const string SIGNIN_FACTOR = "SignInFactor";
        public const string MUSIC_FACTOR = "MusicFactor";
        public const string HEARTBEAT_REQUEST = "HeartbeatRequest";

        public const string USER_CHANGED_FACTOR = "UserChangedFactor";
        public const string SERIES_SIGNINLIST_FACTOR = "SeriesSignListFactor";


        /// <summary>
        /// This is the string SignInManagementRequest.Type returns, although the class name differs
        /// from it.
        /// </summary>
        public const string SIGNIN_SCORE_MANAGEMENT = "SignInScoreManagement";
        public const string SIGNIN_SEARCH_REQUEST = "SignInSearchRequest";
        public const string PLUGINS_ID_REQUEST = "PluginsIdRequest";

        public const string SIGNIN_IMPORT_FACTOR = "SignInImportFactor";

        public const string SCORE_QUERY_FACTOR = "ScoreQueryFactor";
        public const string SCORE_EXPORT_REQUEST = "ScoreExportRequest";
        public const string SCORE_IMPORT_REQUEST = "ScoreImportRequest";
        

        #endregion
    }
}
