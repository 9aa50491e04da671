/*
 * Precomputes Entity Framework mapping views from a live DbContext and serves them back to EF
 * through a DbMappingViewCache subclass. The extension methods read the context's CSSpace
 * StorageMappingItemCollection to generate every view and to compute the mapping hash.
 * MappingViewCacheBase stores both on the first SetCacheIfNotAlreadySet and reads them under a
 * lock. DatabaseContextMappingViewCache holds one static MappingViewCacheBase, so the first
 * context filled supplies the views for every later lookup in the process. SetCacheIfNotAlreadySet
 * must run before EF reads MappingHashValue or calls GetView, which otherwise throw.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.MappingViews;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public static class DatabaseContextCachedViewManager
    {
        public static Dictionary<EntitySetBase, DbMappingView> GetViews(this DbContext dbContext)
        {
            StorageMappingItemCollection _mappingItemCollection =
                (StorageMappingItemCollection)((IObjectContextAdapter)dbContext).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.CSSpace);
            var _viewGenErrors = new List<EdmSchemaError>();
            // Returns one view per entity set, keyed by EntitySetBase.
            return _mappingItemCollection.GenerateViews(_viewGenErrors);
        }
        public static string GetHashValue(this DbContext dbContext)
        {
            var MappingItemCollection = ((StorageMappingItemCollection)((IObjectContextAdapter)dbContext).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.CSSpace));
            // EF compares this hash against the hash of the current mapping to decide whether the
            // cached views still match the model.
            return MappingItemCollection.ComputeMappingHashValue();
        }
    }
   
    public class MappingViewCacheBase
    {
        private Dictionary<EntitySetBase, DbMappingView> _viewCache;
        private string _hashValue = string.Empty;
        private readonly object _lockObject = new object();
        
        internal void SetCacheIfNotAlreadySet(DbContext dbContext)
        {
            // Double-checked lock: the outer check skips locking once filled, and the inner check
            // stops two threads that both saw null from generating the views twice.
            if (_viewCache == null)
            {
                lock (_lockObject)
                {
                    if (_viewCache == null)
                    {
                        _viewCache = DatabaseContextCachedViewManager.GetViews(dbContext);
                        // Set after the views inside the same lock, so MappingHashValue, which
                        // also locks, never sees views without a hash.
                        _hashValue = DatabaseContextCachedViewManager.GetHashValue(dbContext);
                    }
                }
            }
        }

        internal string MappingHashValue
        {
            get
            {
                lock (_lockObject)
                {
                    // An empty hash means SetCacheIfNotAlreadySet has not run yet.
                    if (string.IsNullOrEmpty(_hashValue))
                    {
                        throw new System.Exception("Can not use uninitialized View Cache!");
                    }

                    return _hashValue;
                }
            }
        }

        internal DbMappingView GetView(EntitySetBase extent)
        {
            if (extent == null)
            {
                throw new System.ArgumentNullException("extent");
            }

            if (_viewCache == null)
            {
                throw new System.Exception("Can not use uninitialized View Cache!");
            }

            lock (_lockObject)
            {
                DbMappingView cachedView = null;
                if (_viewCache.TryGetValue(extent, out cachedView))
                {
                    return cachedView;
                }
            }

            // An extent that is not in the generated set gives null rather than an exception.
            return null;
        }
    }

    public class DatabaseContextMappingViewCache : DbMappingViewCache
    {
        /// <summary>
        /// Static, so every instance EF creates shares the views filled by the first
        /// SetCacheIfNotAlreadySet call.
        /// </summary>
        private static MappingViewCacheBase _cache = new MappingViewCacheBase();

        public static void SetCacheIfNotAlreadySet(DbContext dbContext)
        {
            _cache.SetCacheIfNotAlreadySet(dbContext);
        }

        public override string MappingHashValue
        {
            get { return _cache.MappingHashValue; }
        }

        public override DbMappingView GetView(EntitySetBase extent)
        {
            return _cache.GetView(extent);
        }
    }
}
