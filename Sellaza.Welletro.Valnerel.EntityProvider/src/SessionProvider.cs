/*
 * Gives access to session records through ISessionProvider by forwarding each call to a static
 * method on Session, always with the context from the constructor. Next to the standard operations
 * it offers two contract-based lookups. One finds a single session for a contract and a
 * SessionType; the other queries all sessions of a contract.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class SessionProvider : ISessionProvider
    {
        private readonly IValnerelDbContext _valnerelDbContext;


        public SessionProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public ISession Get(Guid id)
        {
            return Session.Get(_valnerelDbContext, id);
        }


        public IQueryable<ISession> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return Session.Query(_valnerelDbContext, sort, skip, take);
        }


        public ISession Find(Guid id)
        {
            return Session.Find(_valnerelDbContext, id);
        }


        /// <summary>
        /// Both the contract id and the SessionType value are forwarded unchanged. The choice among
        /// matching sessions is made in Session.FindByContract.
        /// </summary>
        public ISession FindByContract(Guid contractId, SessionType t)
        {
            return Session.FindByContract(_valnerelDbContext, contractId, t);
        }


        public ISession FindOrCreate(Guid id)
        {
            return Session.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// With no argument, default(Guid) is passed on. This method does not create an id.
        /// </summary>
        public ISession Create(Guid id = default(Guid))
        {
            return Session.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            Session.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// The multi-result counterpart of FindByContract. It filters by contract id only, with no
        /// SessionType argument.
        /// </summary>
        public IQueryable<ISession> QueryByContract(Guid contractId)
        {
            return Session.QueryByContract(_valnerelDbContext, contractId);
        }
    }
}
