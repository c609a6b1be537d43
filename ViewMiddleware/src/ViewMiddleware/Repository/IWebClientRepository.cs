using System;
using ViewMiddleware.Domain;

namespace ViewMiddleware.Repository
{
    public interface IWebClientRepository : IRepository<Tuple<Guid, WebClientConnection>>
    {
    }
}
