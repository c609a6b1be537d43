/*
 * Holds a block's bid and dataCategory and is returned inside QueryNewResp.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class BlockConfirm
    {
        public string bid;
        public string dataCategory;
    }
}
