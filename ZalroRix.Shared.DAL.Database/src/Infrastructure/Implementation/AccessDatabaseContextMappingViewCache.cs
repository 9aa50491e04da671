/*
 * Routes Entity Framework's mapping-view cache requests to one static MappingViewCacheBase that
 * every instance of this class shares. SetCacheIfNotAlreadySet, MappingHashValue and GetView all
 * forward to that same object, so a context passed in by any caller affects every instance.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.MappingViews;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class AccessDatabaseContextMappingViewCache : DbMappingViewCache
    {
        #region Methods

        public static void SetCacheIfNotAlreadySet(DbContext dbContext)
        {
            _cache.SetCacheIfNotAlreadySet(dbContext);
        }

        #endregion

        #region Overrides

        public override string MappingHashValue
        {
            get { return _cache.MappingHashValue; }
        }

        public override DbMappingView GetView(EntitySetBase extent)
        {
            return _cache.GetView(extent);
        }

        #endregion

        #region Fields

        private static MappingViewCacheBase _cache = new MappingViewCacheBase();

        #endregion
    }
}
