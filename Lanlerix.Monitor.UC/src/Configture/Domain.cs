// Stands in for the maker's configuration library (Calabash.Configture.Common), which is not
// among the parts: only the member UCProxy reads.
namespace Calabash.Configture.Common
{
    /// <summary>
    /// Server addresses; the update (UC) server is a host.
    /// </summary>
    public class Domain
    {
        /// <summary>
        /// Callers add "/" and a path after this value, so it has no trailing slash.
        /// </summary>
        public static string UC_SERVER_DOMAIN = "http://service.example:7001";
    }
}
