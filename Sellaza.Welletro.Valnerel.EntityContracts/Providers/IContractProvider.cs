using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IContractProvider
    {
        IContract Get(Guid id);
        IQueryable<IContract> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IContract Find(Guid id);
        IContract FindOrCreate(Guid id);
        IContract Create(Guid id = default(Guid));
        void Delete(Guid id);
        void DeleteAllSessions(Guid id);
        void DeleteAllMetaDatas(Guid id);
        /// <summary>
        /// SoftDelete is a separate operation from Delete. DeleteAllSessions and DeleteAllMetaDatas
        /// take the contract id.
        /// </summary>
        void SoftDelete(Guid id);
        bool Exists(Guid id);
        IQueryable<IContract> QueryObsolete();
        IQueryable<IContract> QueryAll(string sort);
        IQueryable<IContract> QueryByProxy(Guid proxyId);
        /// <summary>
        /// Both number lookups take bankId alongside the number.
        /// </summary>
        IContract FindByNumber(string contractNo, string bankId);
        IContract FindByUniqueNumber(string uniqueNo, string bankId);
    }
}
