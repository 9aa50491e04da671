using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface ICommProcessProvider
    {
        ICommProcess Get(Guid id);
        /// <summary>
        /// The paging defaults are an empty sort, skip 0 and take int.MaxValue.
        /// </summary>
        IQueryable<ICommProcess> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        ICommProcess Find(Guid id);
        ICommProcess FindOrCreate(Guid id);
        /// <summary>
        /// Omitting the id passes Guid.Empty.
        /// </summary>
        ICommProcess Create(Guid id = default(Guid));
        void Delete(Guid id);
    }
}
