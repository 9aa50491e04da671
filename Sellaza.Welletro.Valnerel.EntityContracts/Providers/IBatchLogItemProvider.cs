using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IBatchLogItemProvider
    {
        IBatchLogItem Get(Guid id);
        /// <summary>
        /// With the defaults (empty sort, skip 0, take int.MaxValue) the page size has no bound.
        /// </summary>
        IQueryable<IBatchLogItem> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IBatchLogItem Find(Guid id);
        IBatchLogItem FindOrCreate(Guid id);
        IBatchLogItem Create(Guid id = default(Guid));
        void Delete(Guid id);
        IQueryable<IBatchLogItem> QueryByBatchLogId(Guid batchLogId);
    }
}
