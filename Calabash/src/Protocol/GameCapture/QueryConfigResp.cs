/*
 * Response with code 4004, carrying a list of BlockSetting entries in config.
 */
using Calabash.Protocol.GameCapture.PluginDTO;
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    public class QueryConfigResp : GameCaptureRespMessage
    {
        public List<BlockSetting> config;
    }
}
