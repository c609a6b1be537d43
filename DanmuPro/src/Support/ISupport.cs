// Marker of the window support classes.
namespace DanmuPro.Support
{
    /// <summary>
    /// Declares no members, so implementing it adds no behaviour or obligations.
    /// </summary>
    interface ISupport
    {
    }
}
