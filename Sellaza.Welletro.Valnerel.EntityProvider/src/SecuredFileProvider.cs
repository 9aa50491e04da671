/*
 * Gives access to secured-file records through ISecuredFileProvider by forwarding each call to a
 * static method on SecuredFile. Every call also passes the context supplied at construction. The
 * class has only the standard get, query, find, find-or-create, create and delete operations and
 * keeps no state of its own.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class SecuredFileProvider : ISecuredFileProvider
    {
        /// <summary>
        /// Set once in the constructor and handed to every SecuredFile call.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public SecuredFileProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public ISecuredFile Get(Guid id)
        {
            return SecuredFile.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Arguments and defaults reach SecuredFile.Query unchanged. The caller receives the
        /// IQueryable unexecuted.
        /// </summary>
        public IQueryable<ISecuredFile> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return SecuredFile.Query(_valnerelDbContext, sort, skip, take);
        }


        public ISecuredFile Find(Guid id)
        {
            return SecuredFile.Find(_valnerelDbContext, id);
        }


        public ISecuredFile FindOrCreate(Guid id)
        {
            return SecuredFile.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// An omitted id is forwarded as default(Guid). Any id assignment happens in
        /// SecuredFile.Create.
        /// </summary>
        public ISecuredFile Create(Guid id = default(Guid))
        {
            return SecuredFile.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            SecuredFile.Delete(_valnerelDbContext, id);
        }
    }
}
