/*
 * Two boolean visibility flags of a block: OBS and full screen.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class ShowSetting
    {
        public bool isShowInOBS;
        public bool isShowInFullScreen;
    }
}
