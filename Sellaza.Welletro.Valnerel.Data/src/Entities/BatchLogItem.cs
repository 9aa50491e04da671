/*
 * Entity Framework entity for one item of a batch log, with static helpers that look up, page,
 * create and delete items through an IValnerelDbContext. Type and State are enums that are not
 * mapped; Saving writes them into the string columns TypeString and StateString, and Materialized
 * parses them back, so enum changes reach those columns only when Saving runs. Deleting an item
 * first deletes the attached files whose parent id is this item's Id, then either sets IsDeleted
 * or removes the entity from the set. Create and Remove only change the context; nothing here
 * saves.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.SqlTypes;
using System.Linq;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Common;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Attributes;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class BatchLogItem : EditableEntity, IBatchLogItem
    {

        #region global settings (generated)

        public static String TableName = "Valnerel_BatchLogItem";
        public static String FkBatchLog = "BatchLogId";
        /// <summary>
        /// Static, so the setting applies to every BatchLogItem; while false, Delete removes the
        /// entity from the set instead of marking it deleted.
        /// </summary>
        [NotMapped]
        public static bool UseSoftDelete = false;

        #endregion

        #region interface properties

        /// <summary>
        /// Exposes BatchLog under the interface type; the setter casts, so an IBatchLog that is not
        /// a BatchLog throws InvalidCastException.
        /// </summary>
        public virtual IBatchLog ProxyBatchLog
        {
            get { return BatchLog; }
            set { BatchLog = (BatchLog)value; }
        }
        [Required]
        public virtual BatchLog BatchLog { get; set; }
        public DateTime? StartedAt { get; set; }
        public DateTime? FinishedAt { get; set; }
        [Required]
        public Int32 Sequence { get; set; }
        /// <summary>
        /// Not mapped itself; its stored form is TypeString, filled in Saving and read back in
        /// Materialized.
        /// </summary>
        [Required]
        [IsStringEnum]
        [NotMapped]
        public virtual SessionType Type { get; set; }
        [Required]
        [IsStringEnum]
        [NotMapped]
        public virtual ItemExecState State { get; set; }
        [StringLength(512)]
        public String TransferId { get; set; }
        [StringLength(Int32.MaxValue)]
        public String DetailInfo { get; set; }
        [StringLength(Int32.MaxValue)]
        public String Parameter { get; set; }

        #endregion

        #region interface methods

        /// <summary>
        /// Any error from Find is wrapped with its cause, and a null result also throws, so callers
        /// get either an item or ObjectNotFoundException.
        /// </summary>
        public static BatchLogItem Get(IValnerelDbContext context, Guid id)
        {
            BatchLogItem item;
            try
            {
                item = context.BatchLogItemSet.Find(id);
            }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(id, e, "BatchLogItem {0}");
            }
            if (item == null)
                throw new ObjectNotFoundException(id, "BatchLogItem {0}");
            return item;
        }
        /// <summary>
        /// Soft-deleted rows are dropped before sorting by the sort string and paging; for example
        /// skip 20 and take 10 return rows 21 to 30 of the sorted result.
        /// </summary>
        public static new IQueryable<BatchLogItem> Query(IValnerelDbContext context, String sort = "", int skip = 0, int take = int.MaxValue)
        {
            return context.BatchLogItemSet.Cast<BatchLogItem>()
                .Where(batchLogItem => !batchLogItem.IsDeleted)
                .OrderBy(sort).Skip(skip).Take(take);
        }
        /// <summary>
        /// Unlike Get, there is no null check and no wrapping of errors here.
        /// </summary>
        public static BatchLogItem Find(IValnerelDbContext context, Guid id)
        {
            return context.BatchLogItemSet.FindWithoutException(id);
        }
        public static BatchLogItem FindOrCreate(IValnerelDbContext context, Guid id)
        {
            BatchLogItem item = null;
            // An empty id skips the lookup and is passed on to Create, so the new item has Id
            // Guid.Empty.
            if (id != Guid.Empty)
                item = context.BatchLogItemSet.FindWithoutException(id);
            if (item == null)
                item = Create(context, id);
            return item;
        }
        /// <summary>
        /// The default new Guid() is Guid.Empty; the item is only added to the set and is not saved
        /// here.
        /// </summary>
        public static BatchLogItem Create(IValnerelDbContext context, Guid id = new Guid())
        {
            var item = new BatchLogItem
            {
                Id = id
            };
            context.BatchLogItemSet.Add(item);
            return item;
        }
        /// <exception cref="ReferenceConstraintException">other entities, which depend on this entity, already exist</exception>
        public static void Delete(IValnerelDbContext context, Guid id)
        {
            // Get throws when the id is unknown, so deleting a missing item fails instead of doing
            // nothing.
            Get(context, id).Delete(context);
        }
        /// <exception cref="ReferenceConstraintException">other entities, which depend on this entity, already exist</exception>
        public override void Delete(ICommonDbContext context)
        {
            // Throws InvalidCastException when the context is not an IValnerelDbContext.
            var realContext = (IValnerelDbContext)context;

            // Attached files are deleted before the item, whether soft delete is on or off.
            DeleteExtension(realContext);

            if (UseSoftDelete)
                IsDeleted = true;
            else
                realContext.BatchLogItemSet.Remove(this);
        }
        /// <exception cref="ReferenceConstraintException">other entities, which depend on this entity, already exist</exception>
        public void Delete(IValnerelDbContext context)
        {
            // The cast selects the override; calling Delete with the IValnerelDbContext type would
            // pick this same overload and recurse.
            Delete((ICommonDbContext)context);
        }

        /// <summary>
        /// Each file returned by AttachedFile.QueryByParentId for this Id is deleted through its
        /// own Delete method.
        /// </summary>
        private void DeleteExtension(IValnerelDbContext context)
        {
            //delete assigned files
            foreach (AttachedFile file in AttachedFile.QueryByParentId(context, Id))
                file.Delete(context);
        }

        /// <summary>
        /// The values are read and discarded; reading the virtual BatchLog lets lazy loading run
        /// while the context is still available.
        /// </summary>
        public void LoadAllLazyProperties()
        {
            var dummy1 = BatchLog;
            var dummy2 = Type;
            var dummy3 = State;
        }
        #endregion

        #region column mapping

        /// <summary>
        /// Private setter: only Saving, Materialized or Entity Framework set this stored form of
        /// Type.
        /// </summary>
        [Column("Type")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public String TypeString { get; private set; }
        [Column("State")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public String StateString { get; private set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Saving()
        {
            base.Saving();
            // Runs after base.Saving, turning the current enums into their database strings.
            TypeString = DbEnums.GetDbString(Type);
            StateString = DbEnums.GetDbString(State);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Materialized()
        {
            base.Materialized();
            // Runs after base.Materialized, turning the loaded strings back into enum values.
            Type = DbEnums.Parse<SessionType>(TypeString, this);
            State = DbEnums.Parse<ItemExecState>(StateString, this);
        }

        #endregion

        #region misc

        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            var visitor = v as IValnerelEntityVisitor;
            // Only visitors implementing IValnerelEntityVisitor are accepted; any other visitor throws,
            // and args is ignored.
            if (visitor == null)
                throw new Exception(String.Format("Visitor '{0}' expected but '{1}' found.",
                    typeof(IValnerelEntityVisitor).Name, v.GetType().Name));
            visitor.VisitBatchLogItem(this);
        }

        /// <summary>
        /// Makes the shallow copy of object.MemberwiseClone public, so the clone shares references
        /// such as BatchLog.
        /// </summary>
        public BatchLogItem MemberwiseClone() => base.MemberwiseClone() as BatchLogItem;

        #endregion

        #region queries

        /// <summary>
        /// Returns non-deleted items whose BatchLog has the given id, typed as IBatchLogItem, with
        /// no sorting or paging.
        /// </summary>
        public static IQueryable<IBatchLogItem> QueryByBatchLogId(IValnerelDbContext context, Guid batchLogId)
        {
            return context.BatchLogItemSet.Cast<BatchLogItem>()
                .Where(batchLogItem => !batchLogItem.IsDeleted
                    && batchLogItem.BatchLog.Id.Equals(batchLogId));
        }

        #endregion

    }
}
