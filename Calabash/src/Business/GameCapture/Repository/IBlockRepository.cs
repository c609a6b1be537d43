using Calabash.Business.GameCapture.Domain;
using System.Collections.Generic;

namespace Calabash.Business.GameCapture.Repository
{
    /// <summary>
    /// Store of the blocks.
    /// </summary>
    interface IBlockRepository
    {
        void Add(Block block);

        void Delete(string id);

        void Update(Block block);

        bool IsExist(string id);

        Block GetById(string id);

        /// <summary>
        /// ShareMemoryService lays out the blocks in the order this returns them, each block's
        /// lines after the previous block's.
        /// </summary>
        List<Block> GetAll();
    }

    /// <summary>
    /// Which client owns which block.
    /// </summary>
    interface IBlockMap
    {
        void Add(string blockId, string clientId);

        string GetClient(string blockId);

        void Delete(string blockId);

        List<string> GetBlock(string clientId);
    }
}
