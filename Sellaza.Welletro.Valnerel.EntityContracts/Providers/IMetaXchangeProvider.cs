using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IMetaXchangeProvider
    {
        IMetaXchange Get(Guid id);
        IQueryable<IMetaXchange> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IMetaXchange Find(Guid id);
        IMetaXchange FindOrCreate(Guid id);
        IMetaXchange Create(Guid id = default(Guid));
        void Delete(Guid id);
        /// <summary>
        /// Unlike the batch log version, QueryObsolete here takes no date and no paging.
        /// </summary>
        IQueryable<IMetaXchange> QueryObsolete();
        IQueryable<IMetaXchange> QueryByBatchLog(Guid batchLogId);
    }
}
