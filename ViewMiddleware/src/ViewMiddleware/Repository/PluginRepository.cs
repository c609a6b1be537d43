/*
 * Keeps an in-memory list of (client id, TCP connection) pairs for registered plugin connections.
 * Add skips pairs already stored, Remove ignores absent ones, and Query hands out a snapshot.
 */
using System;
using System.Collections.Generic;
using Calabash.Common;
using ViewMiddleware.Domain;
using System.Linq;

namespace ViewMiddleware.Repository
{
    [Inject]
    public class PluginRepository : IPluginRepository
    {
        List<Tuple<Guid, TcpClientConnection>> list = new List<Tuple<Guid, TcpClientConnection>>();

        void IRepository<Tuple<Guid, TcpClientConnection>>.Add(Tuple<Guid, TcpClientConnection> item)
        {
            // Tuple equality compares both items, so a pair counts as a duplicate only when its id
            // and its connection are both equal.
            if (!list.Contains(item))
            {
                list.Add(item);
            }

        }

        IEnumerable<Tuple<Guid, TcpClientConnection>> IRepository<Tuple<Guid, TcpClientConnection>>.Query()
        {
            // Copies the list so callers can enumerate while other handlers add or remove.
            return list.ToList().AsEnumerable();
        }

        void IRepository<Tuple<Guid, TcpClientConnection>>.Remove(Tuple<Guid, TcpClientConnection> item)
        {
            if (list.Contains(item))
            {
                list.Remove(item);
            }
        }
    }
}
