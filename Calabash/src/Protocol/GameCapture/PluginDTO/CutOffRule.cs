/*
 * A txt and a color string, nested inside each Unit.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class CutOffRule
    {
        public string txt;
        public string color;
    }
}
