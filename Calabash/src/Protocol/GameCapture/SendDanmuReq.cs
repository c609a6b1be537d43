/*
 * Request with code 4007, carrying a list of SendDanum entries in config.
 */
using Calabash.Protocol.GameCapture.PluginDTO;
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    public class SendDanmuReq : GameCaptureReqMessage
    {
        public List<SendDanum> config;
    }
}
