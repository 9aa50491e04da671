/*
 * Entity Framework entity that ties an integer ProcessId to an optional BatchLog, with static
 * helpers to get, page, find, create and delete entries through an IValnerelDbContext. Unlike
 * BatchLogItem.BatchLog, Batch carries no [Required]. Delete has no cascading step; it either sets
 * IsDeleted or removes the entity from CommProcessSet. UseSoftDelete has no initializer, so it is
 * false until set, and a change applies to every instance.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class CommProcess : EditableEntity, ICommProcess
    {
        [NotMapped]
        public static bool UseSoftDelete;

        /// <summary>
        /// Maps the interface property to Batch; the setter cast throws InvalidCastException for an
        /// IBatchLog that is not a BatchLog.
        /// </summary>
        public virtual IBatchLog ProxyBatchLog
        {
            get { return Batch; }
            set { Batch = (BatchLog)value; }
        }
        public virtual BatchLog Batch { get; set; }
        [Required]
        public Int32 ProcessId { get; set; }



        /// <summary>
        /// Errors from Find are wrapped with their cause, and a null result throws too, so a caller
        /// never receives null.
        /// </summary>
        public static CommProcess Get(IValnerelDbContext context, Guid id)
        {
            CommProcess item;
            try
            {
                item = context.CommProcessSet.Find(id);
            }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(id, e, "CommProcess {0}");
            }
            if (item == null)
                throw new ObjectNotFoundException(id, "CommProcess {0}");
            return item;
        }
        /// <summary>
        /// Filters out soft-deleted rows, then sorts by the sort string and pages with skip and
        /// take.
        /// </summary>
        public new static IQueryable<CommProcess> Query(IValnerelDbContext context, String sort = "", int skip = 0, int take = int.MaxValue)
        {
            return context.CommProcessSet.Cast<CommProcess>()
                .Where(proc => !proc.IsDeleted)
                .OrderBy(sort).Skip(skip).Take(take);
        }
        public static CommProcess Find(IValnerelDbContext context, Guid id)
        {
            return context.CommProcessSet.FindWithoutException(id);
        }
        public static CommProcess FindOrCreate(IValnerelDbContext context, Guid id)
        {
            CommProcess item = null;
            // An empty id skips the lookup, so Create runs with Guid.Empty.
            if (id != Guid.Empty)
                item = context.CommProcessSet.FindWithoutException(id);
            if (item == null)
                item = Create(context, id);
            return item;
        }
        /// <summary>
        /// The new entity is only added to CommProcessSet; it is stored when the context is saved.
        /// </summary>
        public static CommProcess Create(IValnerelDbContext context, Guid id = new Guid())
        {
            var item = new CommProcess
            {
                Id = id
            };
            context.CommProcessSet.Add(item);
            return item;
        }
        public static void Delete(IValnerelDbContext context, Guid id)
        {
            // Get throws ObjectNotFoundException for an unknown id before any delete happens.
            Get(context, id).Delete(context);
        }
        public override void Delete(ICommonDbContext context)
        {
            // Throws InvalidCastException when the context is not an IValnerelDbContext.
            var realContext = (IValnerelDbContext)context;
            if (UseSoftDelete)
                IsDeleted = true;
            else
                realContext.CommProcessSet.Remove(this);
        }
        public void Delete(IValnerelDbContext context)
        {
            // The cast routes the call to the override; without it this method would call itself.
            Delete((ICommonDbContext)context);
        }

        /// <summary>
        /// Reading the virtual Batch lets it lazy-load; the value is discarded.
        /// </summary>
        public void LoadAllLazyProperties()
        {
            var dummy1 = Batch;
        }
        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            var visitor = v as IValnerelEntityVisitor;
            // Only IValnerelEntityVisitor is accepted; args is ignored.
            if (visitor == null)
                throw new Exception(String.Format("Visitor '{0}' expected but '{1}' found.",
                    typeof(IValnerelEntityVisitor).Name, v.GetType().Name));
            visitor.VisitCommProcess(this);
        }

        /// <summary>
        /// Public shallow copy; Batch is shared with the original.
        /// </summary>
        public CommProcess MemberwiseClone() => base.MemberwiseClone() as CommProcess;
    }
}
