using System;
using System.ComponentModel.DataAnnotations;
using Sellaza.Welletro.Common.Database.Interfaces;

namespace Sellaza.Welletro.Common.Database.Entities
{
    /// <summary>
    /// Base of every entity: a Guid key and a row version for optimistic concurrency. The context calls
    /// Materialized after loading and Saving before writing the entity.
    /// </summary>
    public abstract class Entity
    {
        [Key]
        public Guid Id { get; set; }

        [Timestamp]
        public byte[] ConcurrencyTimestamp { get; set; }

        public virtual void Materialized()
        {
        }

        public virtual void Saving()
        {
        }

        /// <summary>
        /// Removes the entity from its set in the context.
        /// </summary>
        public virtual void Delete(ICommonDbContext context)
        {
            context.Set(GetType()).Remove(this);
        }

        public abstract void Accept(IEntityVisitor v, object[] args = null);
    }
}
