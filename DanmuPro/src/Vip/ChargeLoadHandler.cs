// Load handler of the VIP purchase browser page (the browser is a host: nothing to do on load).
namespace DanmuPro.Vip
{
    /// <summary>
    /// Has no members, so the page load gets no extra behaviour from it.
    /// </summary>
    public class ChargeLoadHandler
    {
    }
}
