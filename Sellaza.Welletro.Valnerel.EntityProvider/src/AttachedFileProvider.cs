/*
 * Gives access to attached-file records through IAttachedFileProvider by forwarding every call to
 * a static method of the AttachedFile entity class. Each call also passes the database context
 * given to the constructor. The class keeps no state besides that context and never saves on its
 * own, so lookups, creations and deletions all act on the caller's context.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class AttachedFileProvider : IAttachedFileProvider
    {
        /// <summary>
        /// The one context handed to AttachedFile on every call. It is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public AttachedFileProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IAttachedFile Get(Guid id)
        {
            return AttachedFile.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// The defaults (empty sort, skip 0, take int.MaxValue) are forwarded unchanged, so
        /// ordering and paging follow AttachedFile.Query. The IQueryable result can still be
        /// composed further by the caller.
        /// </summary>
        public IQueryable<IAttachedFile> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return AttachedFile.Query(_valnerelDbContext, sort, skip, take);
        }


        public IAttachedFile Find(Guid id)
        {
            return AttachedFile.Find(_valnerelDbContext, id);
        }


        public IAttachedFile FindOrCreate(Guid id)
        {
            return AttachedFile.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// When no id is given, default(Guid) is passed through as is. This method does not
        /// generate an id itself.
        /// </summary>
        public IAttachedFile Create(Guid id = default(Guid))
        {
            return AttachedFile.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            AttachedFile.Delete(_valnerelDbContext, id);
        }


        public IQueryable<IAttachedFile> QueryByParentId(Guid parentId)
        {
            return AttachedFile.QueryByParentId(_valnerelDbContext, parentId);
        }


        /// <summary>
        /// This overload adds a tag argument. Each QueryByParentId overload forwards only to the
        /// AttachedFile overload with the same parameters.
        /// </summary>
        public IQueryable<IAttachedFile> QueryByParentId(Guid parentId, string tag)
        {
            return AttachedFile.QueryByParentId(_valnerelDbContext, parentId, tag);
        }


        public IQueryable<IAttachedFile> QueryByFileId(Guid fileId)
        {
            return AttachedFile.QueryByFileId(_valnerelDbContext, fileId);
        }


        /// <summary>
        /// Like the parent-id pair above, this tag overload maps one-to-one onto
        /// AttachedFile.QueryByFileId.
        /// </summary>
        public IQueryable<IAttachedFile> QueryByFileId(Guid fileId, string tag)
        {
            return AttachedFile.QueryByFileId(_valnerelDbContext, fileId, tag);
        }
    }
}
