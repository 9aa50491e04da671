/*
 * Adds synchronous Add and Delete for entity type T on top of IRepoBase.
 */
namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface IRepositoryBase<T> : IRepoBase
    {
        void Add(T entity);

        void Delete(T entity);
    }
}
