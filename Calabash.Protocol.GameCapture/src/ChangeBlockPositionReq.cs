/*
 * Request that carries a string id with integer x and y coordinates.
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
