/*
 * Three selectable text-to-speech services, numbered from zero in declaration order.
 */
namespace DanmuPro.Model.Enum {
    internal enum TTSServer {
        iFlytek,
        USC,
        Baidu
    }
}
