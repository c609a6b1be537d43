/*
 * Holds two boolean visibility flags for where a block is displayed.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class ShowSetting
    {
        public bool isShowInOBS;
        public bool isShowInFullScreen;
    }
}
