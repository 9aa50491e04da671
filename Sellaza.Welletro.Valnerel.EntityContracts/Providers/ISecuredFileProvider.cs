using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface ISecuredFileProvider
    {
        ISecuredFile Get(Guid id);
        /// <summary>
        /// The paging defaults are an empty sort, skip 0 and take int.MaxValue.
        /// </summary>
        IQueryable<ISecuredFile> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        ISecuredFile Find(Guid id);
        ISecuredFile FindOrCreate(Guid id);
        ISecuredFile Create(Guid id = default(Guid));
        void Delete(Guid id);
    }
}
