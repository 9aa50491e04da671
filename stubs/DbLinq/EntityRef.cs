// Stand-in for DbLinq's EntityRef<T> (DbLinq.Data.Linq), written from the callers in SELLAZA.DataMigration and ZalmeRo.
namespace DbLinq.Data.Linq
{
    /// <summary>
    /// Holds the one related entity of an association. Nothing is loaded from the database
    /// through it; it keeps what the entity classes assign.
    /// </summary>
    public struct EntityRef<TEntity> where TEntity : class
    {
        private TEntity entity;

        public TEntity Entity
        {
            get { return entity; }
            set { entity = value; }
        }
    }
}
