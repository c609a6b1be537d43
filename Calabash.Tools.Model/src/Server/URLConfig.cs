namespace Calabash.Tools.Model.Server
{
    /// <summary>
    /// These are const strings, so they are compiled into calling assemblies; changing one needs
    /// those assemblies rebuilt.
    /// </summary>
    public class URLConfig
    {
        /// <summary>
        /// 服务端地址基址
        /// </summary>
        public const string SERVICE_BASE_URL = "http://service.updatehost.example:7001/";
        /// <summary>
        /// 正式地址
        /// </summary>
        public const string BUSINESS_SERVICE_BASE_URL = "http://203.0.113.10/assist/";
        /// <summary>
        /// release login update
        /// </summary>
        public const string SIGNIN_SERVICE_BASE_URL = "http://203.0.113.10/";
    }
}
