using System.Data.Entity;

namespace Sellaza.Welletro.Common.Database
{
    public static class DbSets
    {
        /// <summary>
        /// The entity with the key, or null where there is none or the lookup fails.
        /// </summary>
        public static T FindWithoutException<T>(this DbSet<T> set, params object[] keyValues) where T : class
        {
            try
            {
                return set.Find(keyValues);
            }
            catch
            {
                return null;
            }
        }
    }
}
