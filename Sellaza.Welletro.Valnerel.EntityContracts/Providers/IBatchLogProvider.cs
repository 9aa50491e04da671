using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IBatchLogProvider
    {
        IBatchLog Get(Guid id);
        IQueryable<IBatchLog> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IBatchLog Find(Guid id);
        IBatchLog FindOrCreate(Guid id);
        IBatchLog Create(Guid id = default(Guid));
        void Delete(Guid id);
        /// <summary>
        /// QueryObsolete is the only query here bounded by a date; its paging defaults match Query.
        /// </summary>
        IQueryable<IBatchLog> QueryObsolete(DateTime dueDate, string sort = "", int skip = 0, int take = int.MaxValue);
        /// <summary>
        /// Unlike Query, these three have no paging defaults, so callers must pass sort, skip and
        /// take.
        /// </summary>
        IQueryable<IBatchLog> QueryByContract(Guid contractId, string sort, int skip, int take);
        IQueryable<IBatchLog> QueryActiveByContract(Guid contractId, string sort, int skip, int take);
        IQueryable<IBatchLog> QueryBySessionHandle(string handle, string sort, int skip, int take);
    }
}
