/*
 * Keeps web client connections in memory as (Guid, connection) tuples and is injected as
 * IWebClientRepository. Add skips a tuple already present, and Remove ignores one that is absent.
 * Tuple equality compares both items, so a new tuple with the same Guid and connection counts as
 * present.
 */
using Calabash.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ViewMiddleware.Domain;

namespace ViewMiddleware.Repository
{
    [Inject]
    public class WebClientRepository : IWebClientRepository
    {
        private List<Tuple<Guid, WebClientConnection>> list = new List<Tuple<Guid, WebClientConnection>>();

        void IRepository<Tuple<Guid, WebClientConnection>>.Add(Tuple<Guid, WebClientConnection> item)
        {
            if (!this.list.Contains(item))
            {
                this.list.Add(item);
            }
        }

        IEnumerable<Tuple<Guid, WebClientConnection>> IRepository<Tuple<Guid, WebClientConnection>>.Query()
        {
            // Returns a copy of the list, so later Add or Remove calls do not change what the
            // caller enumerates.
            return list.ToList().AsEnumerable();
        }

        void IRepository<Tuple<Guid, WebClientConnection>>.Remove(Tuple<Guid, WebClientConnection> item)
        {
            if (this.list.Contains(item))
            {
                this.list.Remove(item);
            }
        }
    }
}
