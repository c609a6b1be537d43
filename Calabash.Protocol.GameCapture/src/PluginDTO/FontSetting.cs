/*
 * Font metrics as integer height, width and weight, plus a family name.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class FontSetting
    {
        public int height;
        public int width;
        public int weight;
        public string fontFamily;
    }
}
