/*
 * Request with code 4010, carrying a block id and integer x, y.
 */
namespace Calabash.Protocol.GameCapture
{
    public class ChangeBlockPositionReq : GameCaptureReqMessage
    {
        public string id;
        public int x;
        public int y;
    }
}
