/*
 * Full block layout carried by QueryNewReq, UpdateBlockReq/Resp and QueryConfigResp. Field names,
 * including heigth as spelled, are the JSON names on the wire.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class BlockSetting
    {
        public string bid;
        public string dataCategory;
        public string position;
        public decimal width;
        public decimal heigth;
        public int maxLine;
        public FontSetting font;
        public ShowSetting showSetting;
        public BackgroundSetting backgroundSetting;
        public List<Unit> units;
    }
}
