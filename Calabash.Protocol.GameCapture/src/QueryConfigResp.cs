/*
 * Response whose config field is a list of BlockSetting objects.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    public class QueryConfigResp : GameCaptureRespMessage
    {
        public List<PluginDTO.BlockSetting> config;
    }
}
