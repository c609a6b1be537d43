/*
 * One entry of SendDanmuReq's list; unitLine is nullable, so it may be left without a value.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class SendDanum
    {
        public string bid;
        public string content;
        public string color;
        public string unitId;
        public int? unitLine;
    }
}
