/*
 * Gives access to batch-log records through IBatchLogProvider by forwarding every call to a static
 * method on BatchLog, together with the context passed to the constructor. Besides the standard
 * get, query, find, create and delete methods it offers four filtered queries: by due date, by
 * contract, by active state per contract, and by session handle. No filtering, sorting or saving
 * happens in this class.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class BatchLogProvider : IBatchLogProvider
    {
        /// <summary>
        /// The shared context. It is assigned once and handed to BatchLog on every call.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public BatchLogProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IBatchLog Get(Guid id)
        {
            return BatchLog.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Only this general query has default arguments. They are forwarded unchanged.
        /// </summary>
        public IQueryable<IBatchLog> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return BatchLog.Query(_valnerelDbContext, sort, skip, take);
        }


        public IBatchLog Find(Guid id)
        {
            return BatchLog.Find(_valnerelDbContext, id);
        }


        public IBatchLog FindOrCreate(Guid id)
        {
            return BatchLog.FindOrCreate(_valnerelDbContext, id);
        }


        public IBatchLog Create(Guid id = default(Guid))
        {
            return BatchLog.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            BatchLog.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Unlike Query, this method and the three below declare no defaults, so callers must
        /// always supply sort, skip and take. What counts as obsolete relative to dueDate is
        /// decided in BatchLog.QueryObsolete.
        /// </summary>
        public IQueryable<IBatchLog> QueryObsolete(DateTime dueDate, string sort, int skip, int take)
        {
            return BatchLog.QueryObsolete(_valnerelDbContext, dueDate, sort, skip, take);
        }


        public IQueryable<IBatchLog> QueryByContract(Guid contractId, string sort, int skip, int take)
        {
            return BatchLog.QueryByContract(_valnerelDbContext, contractId, sort, skip, take);
        }


        /// <summary>
        /// The active filter itself lives in BatchLog.QueryActiveByContract. This method adds
        /// nothing beyond passing the context.
        /// </summary>
        public IQueryable<IBatchLog> QueryActiveByContract(Guid contractId, string sort, int skip, int take)
        {
            return BatchLog.QueryActiveByContract(_valnerelDbContext, contractId, sort, skip, take);
        }


        /// <summary>
        /// The handle string is passed through unchanged, null included.
        /// </summary>
        public IQueryable<IBatchLog> QueryBySessionHandle(string handle, string sort, int skip, int take)
        {
            return BatchLog.QueryBySessionHandle(_valnerelDbContext, handle, sort, skip, take);
        }
    }
}
