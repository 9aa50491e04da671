using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface ISessionProvider
    {
        ISession Get(Guid id);
        IQueryable<ISession> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        ISession Find(Guid id);
        /// <summary>
        /// Looks up by contract id together with a SessionType, rather than by the session's own
        /// id.
        /// </summary>
        ISession FindByContract(Guid contractId, SessionType t);
        ISession FindOrCreate(Guid id);
        ISession Create(Guid id = default(Guid));
        void Delete(Guid id);
        IQueryable<ISession> QueryByContract(Guid contractId);
    }
}
