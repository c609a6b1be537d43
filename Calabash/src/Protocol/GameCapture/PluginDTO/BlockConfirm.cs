/*
 * Block bid and data category, carried inside QueryNewResp as its config.
 */
namespace Calabash.Protocol.GameCapture.PluginDTO
{
    public class BlockConfirm
    {
        public string bid;
        public string dataCategory;
    }
}
