/*
 * One entry of SendDanmuReq; unitLine is nullable, so an omitted or null value stays null.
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
