// Stand-in for DbLinq's Table<T> (DbLinq.Data.Linq), written from the callers in SELLAZA.DataMigration and ZalmeRo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DbLinq.Data.Linq
{
    /// <summary>
    /// A mapped table. Each query reads the table's rows through the context and runs the LINQ
    /// operators on them in memory.
    /// </summary>
    public sealed class Table<TEntity> : IQueryable<TEntity> where TEntity : class
    {
        private readonly DataContext context;

        internal Table(DataContext context)
        {
            this.context = context;
        }

        public void InsertOnSubmit(TEntity entity)
        {
            context.InsertOnSubmit(entity);
        }

        public void DeleteAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities) where TSubEntity : TEntity
        {
            foreach (TSubEntity entity in entities.ToList())
            {
                context.DeleteOnSubmit(entity);
            }
        }

        public Type ElementType
        {
            get { return typeof(TEntity); }
        }

        public Expression Expression
        {
            get { return Expression.Constant(context.Load<TEntity>().AsQueryable()); }
        }

        public IQueryProvider Provider
        {
            get { return Enumerable.Empty<TEntity>().AsQueryable().Provider; }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return context.Load<TEntity>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
