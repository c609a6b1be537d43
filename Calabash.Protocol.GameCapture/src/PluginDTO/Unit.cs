/*
 * Entry in BlockSetting.units that holds an id, a maxCount, a decimal dispearTime and a
 * CutOffRule.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class Unit
    {
        public string id;
        public int maxCount;
        public decimal dispearTime;
        public CutOffRule cutOffRule;
    }
}
