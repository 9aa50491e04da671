/*
 * Gives access to meta-exchange records through IMetaXchangeProvider by forwarding each call to a
 * static method on MetaXchange, always with the context from the constructor. Besides the standard
 * operations it has a query for obsolete entries and one scoped to a batch log. Selection rules
 * live entirely in MetaXchange.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class MetaXchangeProvider : IMetaXchangeProvider
    {
        /// <summary>
        /// Assigned once and handed to every MetaXchange call.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public MetaXchangeProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IMetaXchange Get(Guid id)
        {
            return MetaXchange.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Sort, skip and take, including the defaults, arrive unchanged in MetaXchange.Query.
        /// </summary>
        public IQueryable<IMetaXchange> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return MetaXchange.Query(_valnerelDbContext, sort, skip, take);
        }


        public IMetaXchange Find(Guid id)
        {
            return MetaXchange.Find(_valnerelDbContext, id);
        }


        public IMetaXchange FindOrCreate(Guid id)
        {
            return MetaXchange.FindOrCreate(_valnerelDbContext, id);
        }


        public IMetaXchange Create(Guid id = default(Guid))
        {
            return MetaXchange.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            MetaXchange.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Takes no arguments. Unlike BatchLogProvider.QueryObsolete, no due date or paging values
        /// are passed, so the cut-off is fixed inside MetaXchange.QueryObsolete.
        /// </summary>
        public IQueryable<IMetaXchange> QueryObsolete()
        {
            return MetaXchange.QueryObsolete(_valnerelDbContext);
        }


        /// <summary>
        /// Filters by batch-log id. The returned IQueryable is still unexecuted.
        /// </summary>
        public IQueryable<IMetaXchange> QueryByBatchLog(Guid batchLogId)
        {
            return MetaXchange.QueryByBatchLog(_valnerelDbContext, batchLogId);
        }
    }
}
