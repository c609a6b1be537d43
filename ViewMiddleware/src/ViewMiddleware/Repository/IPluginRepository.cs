using System;
using ViewMiddleware.Domain;

namespace ViewMiddleware.Repository
{
    public interface IPluginRepository : IRepository<Tuple<Guid, TcpClientConnection>>
    {
    }
}
