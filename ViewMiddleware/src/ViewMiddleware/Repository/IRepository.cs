using System.Collections.Generic;

namespace ViewMiddleware.Repository
{
    public interface IRepository<T>
    {
        void Add(T item);

        IEnumerable<T> Query();

        void Remove(T item);
    }
}
