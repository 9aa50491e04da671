using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IProxyProvider
    {
        IProxy Get(Guid id);
        IProxy GetByName(string name);
        IQueryable<IProxy> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IProxy Find(Guid id);
        /// <summary>
        /// Lookups exist by id and by name; GetByNameExt is a separate name-based variant.
        /// </summary>
        IProxy FindByName(string name);
        IProxy FindOrCreate(Guid id);
        IProxy Create(Guid id = default(Guid));
        void Delete(Guid id);
        bool Exists(Guid id);
        IProxy GetByNameExt(string name);
    }
}
