/*
 * Gives access to file-reference records through IFileReferenceProvider by forwarding each call to
 * a static method on FileReference. Every call also passes the context from the constructor. The
 * class offers only the standard get, query, find, find-or-create, create and delete operations
 * and holds no other state.
 */
using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.Data;
using Sellaza.Welletro.Valnerel.Data.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.EntityContracts.Providers;

namespace Sellaza.Welletro.Valnerel.EntityProvider.Providers
{
    public class FileReferenceProvider : IFileReferenceProvider
    {
        /// <summary>
        /// Set once in the constructor and passed to every FileReference call.
        /// </summary>
        private readonly IValnerelDbContext _valnerelDbContext;


        public FileReferenceProvider(IValnerelDbContext valnerelDbContext)
        {
            _valnerelDbContext = valnerelDbContext;
        }


        public IFileReference Get(Guid id)
        {
            return FileReference.Get(_valnerelDbContext, id);
        }


        /// <summary>
        /// Defaults and explicit values reach FileReference.Query unchanged, and the returned
        /// IQueryable is not executed here.
        /// </summary>
        public IQueryable<IFileReference> Query(string sort = "", int skip = 0, int take = int.MaxValue)
        {
            return FileReference.Query(_valnerelDbContext, sort, skip, take);
        }


        public IFileReference Find(Guid id)
        {
            return FileReference.Find(_valnerelDbContext, id);
        }


        public IFileReference FindOrCreate(Guid id)
        {
            return FileReference.FindOrCreate(_valnerelDbContext, id);
        }


        /// <summary>
        /// With no argument, default(Guid) is forwarded. This method chooses no id itself.
        /// </summary>
        public IFileReference Create(Guid id = default(Guid))
        {
            return FileReference.Create(_valnerelDbContext, id);
        }


        public void Delete(Guid id)
        {
            FileReference.Delete(_valnerelDbContext, id);
        }
    }
}
