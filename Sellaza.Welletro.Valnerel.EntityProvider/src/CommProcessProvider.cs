/*
 * Gives access to comm-process records through ICommProcessProvider by forwarding each call to a
 * static method on CommProcess. The context given at construction goes along with every call. The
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
    public class CommProcessProvider : ICommProcessProvider
    {
        /// <summary>
        /// Assigned once in the constructor and passed to every CommProcess call.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public CommProcessProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public ICommProcess Get(Guid id)
        {
            return CommProcess.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Arguments, defaults included, reach CommProcess.Query unchanged. The caller receives an
        /// unexecuted IQueryable.
        /// </summary>
        public IQueryable<ICommProcess> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return CommProcess.Query(_valnerelDbContext, sort, skip, take);
        }


        public ICommProcess Find(Guid id)
        {
            return CommProcess.Find(_valnerelDbContext, id);
        }


        public ICommProcess FindOrCreate(Guid id)
        {
            return CommProcess.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// An omitted id arrives as default(Guid). Any id assignment happens inside
        /// CommProcess.Create.
        /// </summary>
        public ICommProcess Create(Guid id = default(Guid))
        {
            return CommProcess.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            CommProcess.Delete(_valnerelDbContext, id);
        }
    }
}
