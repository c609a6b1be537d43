/*
 * Records which client owns each block as a map from block id to client id, so handlers can find a
 * block's owner and, by a reverse scan, all blocks of a client. Each block has one owner, while a
 * client can own many blocks.
 */
using Calabash.Common;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.GameCapture.Repository
{
    [Inject]
    class BlockMap : IBlockMap
    {
        Dictionary<string, string> Dic = new Dictionary<string, string>();
        public void Add(string blockId, string clientId)
        {
            // An existing block id keeps its first owner; a second Add for it is ignored rather
            // than throwing.
            if (!Dic.ContainsKey(blockId))
            {
                Dic.Add(blockId, clientId);
            }
        }

        public string GetClient(string blockId)
        {
            if (Dic.ContainsKey(blockId))
            {
                return Dic[blockId];
            }
            else
            {
                // Unknown block ids give null rather than an exception.
                return null;
            }
        }

        public void Delete(string blockId)
        {
            if (Dic.ContainsKey(blockId))
            {
                Dic.Remove(blockId);
            }
        }

        public List<string> GetBlock(string clientId)
        {
            // The reverse lookup scans every entry, so its cost grows with the number of blocks.
            // The result is a new list, and it is empty when the client owns none.
            if (Dic.ContainsValue(clientId))
            {
                return Dic.Where(x => x.Value == clientId).Select(y => y.Key).ToList();
            }
            else
            {
                return new List<string>();
            }
        }
    }
}
