// Stand-in for CefSharp.Cookie (CefSharp not served): a browser cookie as the cookie events hand it on.
namespace CefSharp
{
    /// <summary>
    /// Unlike CefSharp's Cookie, this has no Secure, HttpOnly or Expires.
    /// </summary>
    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
    }
}
