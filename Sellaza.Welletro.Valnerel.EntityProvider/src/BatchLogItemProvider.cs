/*
 * Gives access to batch-log item records through IBatchLogItemProvider by forwarding each call to
 * a static method on BatchLogItem. Every call passes the context supplied at construction, and the
 * class holds nothing else. The usual get, query, find, create and delete set is joined by a
 * lookup of the items that belong to one batch log.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class BatchLogItemProvider : IBatchLogItemProvider
    {
        /// <summary>
        /// Set only in the constructor. Every BatchLogItem call in this class receives this same
        /// instance.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public BatchLogItemProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IBatchLogItem Get(Guid id)
        {
            return BatchLogItem.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Sort, skip and take arrive unchanged in BatchLogItem.Query, including the defaults when
        /// the caller omits them.
        /// </summary>
        public IQueryable<IBatchLogItem> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return BatchLogItem.Query(_valnerelDbContext, sort, skip, take);
        }


        public IBatchLogItem Find(Guid id)
        {
            return BatchLogItem.Find(_valnerelDbContext, id);
        }


        public IBatchLogItem FindOrCreate(Guid id)
        {
            return BatchLogItem.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// An omitted id reaches BatchLogItem.Create as default(Guid). No id is chosen here.
        /// </summary>
        public IBatchLogItem Create(Guid id = default(Guid))
        {
            return BatchLogItem.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            BatchLogItem.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Filters by the owning batch log's id. The returned query is built in BatchLogItem and is
        /// not run here.
        /// </summary>
        public IQueryable<IBatchLogItem> QueryByBatchLogId(Guid batchLogId)
        {
            return BatchLogItem.QueryByBatchLogId(_valnerelDbContext, batchLogId);
        }
    }
}
