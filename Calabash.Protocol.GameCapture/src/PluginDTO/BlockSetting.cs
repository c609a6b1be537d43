/*
 * Holds one block's layout settings, with nested font, visibility, background and Unit entries. It
 * is sent in QueryNewReq, UpdateBlockReq and UpdateBlockResp, and as a list in QueryConfigResp.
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
