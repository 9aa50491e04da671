/*
 * Gives access to contract records through IContractProvider by forwarding each call to a static
 * method on Contract, always with the context supplied to the constructor. Next to the standard
 * operations it exposes three delete-style calls, an existence check, several query variants, and
 * lookups by contract number or unique number within a bank id. All logic lives in Contract; this
 * class only binds the shared context to each call.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class ContractProvider : IContractProvider
    {
        private readonly IValnerelDbContext _valnerelDbContext;


        public ContractProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IContract Get(Guid id)
        {
            return Contract.Get(_valnerelDbContext, id);
        }


        public IQueryable<IContract> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return Contract.Query(_valnerelDbContext, sort, skip, take);
        }


        public IContract Find(Guid id)
        {
            return Contract.Find(_valnerelDbContext, id);
        }


        public IContract FindOrCreate(Guid id)
        {
            return Contract.FindOrCreate(_valnerelDbContext, id);
        }


        public IContract Create(Guid id = default(Guid))
        {
            return Contract.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            Contract.Delete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Takes the contract id. Which sessions are removed is decided by
        /// Contract.DeleteAllSessions.
        /// </summary>
        public void DeleteAllSessions(Guid id)
        {
            Contract.DeleteAllSessions(_valnerelDbContext, id);
        }


        /// <summary>
        /// Takes the contract id and forwards it. As with DeleteAllSessions, any scoping is in
        /// Contract.
        /// </summary>
        public void DeleteAllMetaDatas(Guid id)
        {
            Contract.DeleteAllMetaDatas(_valnerelDbContext, id);
        }


        /// <summary>
        /// Delete, SoftDelete and the two DeleteAll methods are separate calls on Contract. This
        /// provider does not combine or order them, so a caller needing several must call each one.
        /// </summary>
        public void SoftDelete(Guid id)
        {
            Contract.SoftDelete(_valnerelDbContext, id);
        }


        /// <summary>
        /// Returns the bool from Contract.Exists unchanged.
        /// </summary>
        public bool Exists(Guid id)
        {
            return Contract.Exists(_valnerelDbContext, id);
        }


        public IQueryable<IContract> QueryObsolete()
        {
            return Contract.QueryObsolete(_valnerelDbContext);
        }


        /// <summary>
        /// Takes a sort but no skip or take, unlike Query.
        /// </summary>
        public IQueryable<IContract> QueryAll(string sort)
        {
            return Contract.QueryAll(_valnerelDbContext, sort);
        }


        public IQueryable<IContract> QueryByProxy(Guid proxyId)
        {
            return Contract.QueryByProxy(_valnerelDbContext, proxyId);
        }


        /// <summary>
        /// Both strings are forwarded as given, with no trimming or null check here.
        /// </summary>
        public IContract FindByNumber(string contractNo, string  bankId)
        {
            return Contract.FindByNumber(_valnerelDbContext, contractNo, bankId);
        }


        /// <summary>
        /// Mirrors FindByNumber but looks up by the unique number. Both key strings are passed
        /// through unchanged.
        /// </summary>
        public IContract FindByUniqueNumber(string uniqueNo, string bankId)
        {
          return  Contract.FindByUniqueNumber(_valnerelDbContext, uniqueNo, bankId);
        }
    }
}
