using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IMetaDataProvider
    {
        IMetaData Get(Guid id);
        IQueryable<IMetaData> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IMetaData Find(Guid id);
        IMetaData FindOrCreate(Guid id);
        IMetaData Create(Guid id = default(Guid));
        void Delete(Guid id);
        IQueryable<IMetaData> QueryByContract(Guid contractId);
        /// <summary>
        /// AddRange takes a List, not an IEnumerable, so callers must build the list first.
        /// </summary>
        void AddRange(List<IMetaData> items);
    }
}
