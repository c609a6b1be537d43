/*
 * Plain data holder for a background visibility flag and a color string.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class BackgroundSetting
    {
        public bool isShowBackground;
        public string backgroundColor;
    }
}
