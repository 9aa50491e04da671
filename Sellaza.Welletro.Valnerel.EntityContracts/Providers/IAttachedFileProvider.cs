using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IAttachedFileProvider
    {
        IAttachedFile Get(Guid id);
        /// <summary>
        /// The defaults mean no paging: empty sort, skip 0, take int.MaxValue.
        /// </summary>
        IQueryable<IAttachedFile> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IAttachedFile Find(Guid id);
        IAttachedFile FindOrCreate(Guid id);
        IAttachedFile Create(Guid id = default(Guid));
        void Delete(Guid id);
        IQueryable<IAttachedFile> QueryByParentId(Guid parentId);
        /// <summary>
        /// The tag overloads narrow the same queries to one tag.
        /// </summary>
        IQueryable<IAttachedFile> QueryByParentId(Guid parentId, string tag);
        IQueryable<IAttachedFile> QueryByFileId(Guid fileId);
        IQueryable<IAttachedFile> QueryByFileId(Guid fileId, string tag);
    }
}
