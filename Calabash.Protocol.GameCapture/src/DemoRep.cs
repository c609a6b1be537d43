/*
 * Game-capture request type with no members beyond those inherited from GameCaptureReqMessage.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class DemoRep : GameCaptureReqMessage
    {

    }
}
