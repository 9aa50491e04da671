/*
 * Gives access to metadata records through IMetaDataProvider. Most calls are forwarded to static
 * methods on MetaData, together with the context given at construction. The one exception is
 * AddRange, which works on the context's MetaDataSet directly instead of going through MetaData. A
 * contract-scoped query is provided alongside the standard operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class MetaDataProvider : IMetaDataProvider
    {
        private readonly IValnerelDbContext _valnerelDbContext;


        public MetaDataProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }

        

        public IMetaData Get(Guid id)
        {
            return MetaData.Get(_valnerelDbContext, id);
        }


        public IQueryable<IMetaData> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return MetaData.Query(_valnerelDbContext, sort, skip, take);
        }


        public IMetaData Find(Guid id)
        {
            return MetaData.Find(_valnerelDbContext, id);
        }


        public IMetaData FindOrCreate(Guid id)
        {
            return MetaData.FindOrCreate(_valnerelDbContext, id);
        }


        public IMetaData Create(Guid id = default(Guid))
        {
            return MetaData.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            MetaData.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Filters by the owning contract's id. The query is built by MetaData.QueryByContract.
        /// </summary>
        public IQueryable<IMetaData> QueryByContract(Guid contractId)
        {
            return MetaData.QueryByContract(_valnerelDbContext, contractId);
        }


        /// <summary>
        /// Adds each item in list order through MetaDataSet.Add on the shared context and does not
        /// save. An empty list adds nothing. A null list throws when the foreach starts.
        /// </summary>
        public void AddRange(List<IMetaData> items)
        {
            foreach (var entity  in items)
            {
                // The explicit cast needs every item to be a MetaData instance. Any other
                // implementation of IMetaData throws InvalidCastException here, and items added
                // before that point stay added.
                _valnerelDbContext.MetaDataSet.Add((MetaData)entity);
            }
        }
    }
}
