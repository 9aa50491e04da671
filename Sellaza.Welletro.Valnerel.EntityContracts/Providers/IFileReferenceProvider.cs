using System;
using System.Linq;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.EntityContracts.Providers
{
    public interface IFileReferenceProvider
    {
        IFileReference Get(Guid id);
        IQueryable<IFileReference> Query(string sort = "", int skip = 0, int take = int.MaxValue);
        IFileReference Find(Guid id);
        IFileReference FindOrCreate(Guid id);
        IFileReference Create(Guid id = default(Guid));
        /// <summary>
        /// Create without an id passes Guid.Empty; Query pages with skip 0 and take int.MaxValue by
        /// default.
        /// </summary>
        void Delete(Guid id);
    }
}
