// Stand-in for DbLinq's EntitySet<T> (DbLinq.Data.Linq), written from the callers in SELLAZA.DataMigration and ZalmeRo.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DbLinq.Data.Linq
{
    /// <summary>
    /// The related entities of an association. Add and Remove call the owner's attach and detach
    /// callbacks, which set the child's back reference.
    /// </summary>
    public class EntitySet<TEntity> : IEnumerable<TEntity> where TEntity : class
    {
        private readonly List<TEntity> items = new List<TEntity>();
        private readonly Action<TEntity> onAdd;
        private readonly Action<TEntity> onRemove;

        public EntitySet(Action<TEntity> onAdd, Action<TEntity> onRemove)
        {
            this.onAdd = onAdd;
            this.onRemove = onRemove;
        }

        public void Add(TEntity entity)
        {
            if (entity == null || items.Contains(entity))
            {
                return;
            }
            items.Add(entity);
            if (onAdd != null)
            {
                onAdd(entity);
            }
        }

        public bool Remove(TEntity entity)
        {
            if (!items.Remove(entity))
            {
                return false;
            }
            if (onRemove != null)
            {
                onRemove(entity);
            }
            return true;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
