/*
 * String constants naming the response types. Most of them equal the literal that a response class
 * returns from Type. The classes do not reference these constants, so each pair only stays equal
 * while both are edited together.
 */
namespace Calabash.Business.Score.Conf
{
    /// <summary>
    /// 响应配置
    /// </summary>
    public class ResponseConfig
    {
        #region 响应类型列表 
        public const string WELCOME_RESPONSE = "WelcomeResponse";
        /// <summary>
        /// Same spelling that SignInHeartbeatResponse.Type returns; the two match only while both
        /// stay exactly as written.
        /// </summary>
        public const string SIGNIN_HEARTBEAT_RESPONSE = "SignInHeartReponse";
        public const string SIGNIN_DATE_RESPONSE = "SignInDateResponse";
        public const string SIGNIN_RESPONSE = "SignInResponse";
        public const string SIGNIN_SCORE_RESPONSE = "SignInScoreResponse";
        public const string USER_CHANGED_RESPONSE = "UserChangedResponse";
        public const string SERIES_SIGNINLIST_RESPONSE = "SeriesSignListResponse";

        /// <summary>
        /// Returned by SignInManagementResponse.Type.
        /// </summary>
        public const string SIGNIN_SCORE_MANAGEMENT_RESPONSE = "SignInScoreManagementResponse";
        public const string SIGNIN_SEARCH_RESPONSE = "SignInSearchResponse";
        public const string PLUGINS_ID_RESPONSE = "PluginsIdResponse";

        public const string SCORE_QUERY_RESPONSE = "ScoreQueryResponse";
        public const string SCORE_EXPORT_RESPONSE = "ScoreExportResponse";
        public const string SCORE_IMPORT_RESPONSE = "ScoreImportResponse";
        #endregion
    }
}
