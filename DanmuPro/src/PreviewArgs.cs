/*
 * Callbacks that deliver a downloaded preview's path and a raw HTTP response string.
 */
namespace DanmuPro
{
    internal delegate void PreviewDownloadedHandler(string path);

    internal delegate void HttpResponseHandler(string resp);
}
