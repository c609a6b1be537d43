// Marker of the template-market caches.
namespace DanmuPro.Market.Cache
{
    /// <summary>
    /// Declares no members, so implementing it adds no obligations to a cache class.
    /// </summary>
    interface ICache
    {
    }
}
