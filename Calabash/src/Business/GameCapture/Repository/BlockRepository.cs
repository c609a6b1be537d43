/*
 * Keeps Block objects in an in-memory list and offers add, delete, replace, existence and lookup
 * by Id. Ids are compared as exact strings. Because Add keeps the first block for an Id, this
 * class never stores two blocks with the same Id.
 */
using Calabash.Business.GameCapture.Domain;
using Calabash.Common;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.GameCapture.Repository
{
    [Inject]
    class BlockRepository : IBlockRepository
    {
        List<Block> BlockList { get; set; }

        public BlockRepository()
        {
            BlockList = new List<Block>();
        }

        /// <summary>
        /// 增加一个块
        /// </summary>
        /// <param name="block"></param>
        public void Add(Block block)
        {
            // A block whose Id is already stored is ignored, neither merged nor replaced; Update
            // is the way to swap it.
            var b = BlockList.FirstOrDefault(x => x.Id == block.Id);
            if(b == null)
            {
                BlockList.Add(block);
            }
        }
        /// <summary>
        /// 删除一个块
        /// </summary>
        /// <param name="id"></param>
        public void Delete(string id)
        {
            var b = BlockList.FirstOrDefault(x => x.Id == id);
            if (b != null)
            {
                BlockList.Remove(b);
            }
        }
        /// <summary>
        /// 跟新一个块
        /// </summary>
        /// <param name="block"></param>
        public void Update(Block block)
        {
            // Replaces the stored block with the same Id, keeping its position. An Id that is not
            // stored is not added, so Update does nothing for new blocks.
            for(int i = 0 ; i < BlockList.Count ; i++)
            {
                if(BlockList[i].Id == block.Id)
                {
                    BlockList[i] = block;
                }
            }
        }
        /// <summary>
        /// 块是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsExist(string id)
        {
            var block = BlockList.FirstOrDefault(x => x.Id == id);
            if (block != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通过Id得到块
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Block GetById(string id)
        {
            // Returns null for an Id that is not stored.
            return BlockList.FirstOrDefault(x => x.Id == id);
        }
        /// <summary>
        /// 得到所有的块
        /// </summary>
        /// <returns></returns>
        public List<Block> GetAll()
        {
            // Returns a new list, so callers may add or remove items without changing the
            // repository, though the Block objects inside are shared.
            return BlockList.ToList();
        }
    }
}
