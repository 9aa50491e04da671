/*
 * Gives access to proxy records through IProxyProvider by forwarding each call to a static method
 * on Proxy, together with the context given to the constructor. Alongside id-based lookups it
 * offers three name-based ones (GetByName, FindByName, GetByNameExt) and an existence check. How
 * these lookups differ is decided in Proxy, not here.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class ProxyProvider : IProxyProvider
    {
        private readonly IValnerelDbContext _valnerelDbContext;


        public ProxyProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IProxy Get(Guid id)
        {
            return Proxy.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// The name is passed through unchanged. Whatever separates Get-style from Find-style
        /// results is defined in Proxy.GetByName.
        /// </summary>
        public IProxy GetByName(string name)
        {
            return Proxy.GetByName(_valnerelDbContext, name);
        }


        public IQueryable<IProxy> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return Proxy.Query(_valnerelDbContext, sort, skip, take);
        }


        public IProxy Find(Guid id)
        {
            return Proxy.Find(_valnerelDbContext, id);
        }


        /// <summary>
        /// The name-based counterpart of Find. The name reaches Proxy.FindByName unchanged.
        /// </summary>
        public IProxy FindByName(string name)
        {
            return Proxy.FindByName(_valnerelDbContext, name);
        }


        public IProxy FindOrCreate(Guid id)
        {
            return Proxy.FindOrCreate(_valnerelDbContext, id);
        }


        public IProxy Create(Guid id = default(Guid))
        {
            return Proxy.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            Proxy.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Returns the bool from Proxy.Exists unchanged.
        /// </summary>
        public bool Exists(Guid id)
        {
            return Proxy.Exists(_valnerelDbContext, id);
        }


        /// <summary>
        /// A third name lookup that forwards to Proxy.GetByNameExt with the same name string.
        /// </summary>
        public IProxy GetByNameExt(string name)
        {
            return Proxy.GetByNameExt(_valnerelDbContext, name);
        }
    }
}
