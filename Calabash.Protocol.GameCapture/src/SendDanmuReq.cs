/*
 * Request that batches several SendDanum entries in one config list.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    public class SendDanmuReq : GameCaptureReqMessage
    {
        public List<PluginDTO.SendDanum> config;
    }
}
