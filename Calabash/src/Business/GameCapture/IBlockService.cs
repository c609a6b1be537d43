using Calabash.Protocol.GameCapture.PluginDTO;
using System.Collections.Generic;

namespace Calabash.Business.GameCapture
{
    /// <summary>
    /// The block operations the request handlers call.
    /// </summary>
    interface IBlockService
    {
        BlockConfirm CreatBlock(BlockSetting dto);

        void DeleteBlock(string id);

        List<BlockSetting> QueryConfig();

        void SendDanmu(List<SendDanum> dto);

        /// <summary>
        /// UpdateBlockHandlerService replies only when this returns non-null, so null means the box
        /// was not updated.
        /// </summary>
        BlockSetting UpdateBlock(BlockSetting dto);

        void ChangeBlockPosition(string id, int x, int y);
    }

    /// <summary>
    /// Publishes the repository's blocks to the overlay's shared memory.
    /// </summary>
    interface IShareMemoryService
    {
        /// <summary>
        /// ShareMemoryService signals UPDATE_EVENT only when needUpdate is true.
        /// </summary>
        void CommitData(Repository.IBlockRepository repository, bool needUpdate);
    }
}
