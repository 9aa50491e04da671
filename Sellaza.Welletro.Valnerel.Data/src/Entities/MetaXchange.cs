/*
 * Records one data exchange belonging to a batch log: an operation name in Semaphore, a type name,
 * and Tag, Data and Buttons. Those last three are held in plain form, and only their encrypted
 * forms are mapped to columns. Static helpers fetch, page, create and delete rows through
 * IValnerelDbContext. Deletion removes the row's attached files before either setting IsDeleted or
 * removing the entity, as chosen by the shared UseSoftDelete flag. QueryObsolete finds exchanges
 * whose batch has reached the Done or Failed state, and QueryByBatchLog lists the live exchanges
 * of one batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class MetaXchange : EditableEntity, IMetaXchange
    {
        #region Decorators

        /// <summary>
        /// Static and false by default, so Delete removes MetaXchange entities from the set
        /// outright unless this is turned on process-wide.
        /// </summary>
        [NotMapped]
        public static Boolean UseSoftDelete = false;

        /// <summary>
        /// Batch log.
        /// </summary>
        [Required]
        public virtual BatchLog Batch { get; set; }
        /// <summary>
        /// The setter casts to BatchLog, so any other IBatchLog implementation throws
        /// InvalidCastException; null is accepted.
        /// </summary>
        public virtual IBatchLog ProxyBatch { get { return Batch; } set { Batch = (BatchLog)value; } }

        /// <summary>
        /// Operation name, also known as verb and method.
        /// </summary>
        [Required]
        public String Semaphore { get; set; }

        /// <summary>
        /// Fully qualified name of the type of data
        /// </summary>
        [Required]
        public String Type { get; set; }

        /// <summary>
        /// User-readable name of the data
        /// </summary>
        [NotMapped]
        public String Tag { get; set; }

        /// <summary>
        /// User-readable name of the data
        /// </summary>
        [Required]
        [Column("Tag")]
        public String EncryptedTag
        {
            // Encrypts on each read so the Tag column holds ciphertext, and the setter decrypts
            // loaded values back into Tag.
            get { return CryptographerFactory.Instance.Encrypt(Tag); }
            set { Tag = CryptographerFactory.Instance.Decrypt(value); }
        }

        /// <summary>
        /// JSON string representing the object.
        /// </summary>
        [NotMapped]
        public String Data { get; set; }

        /// <summary>
        /// JSON string representing the object.
        /// </summary>
        [StringLength(2147483647)]
        [Column("Data")]
        public String EncryptedData
        {
            // Data, like Tag and Buttons, is mapped only in encrypted form, and the int.MaxValue
            // length cap applies to the ciphertext.
            get { return CryptographerFactory.Instance.Encrypt(Data); }
            set { Data = CryptographerFactory.Instance.Decrypt(value); }
        }

        /// <summary>
        /// JSON string representing a list of buttons.
        /// </summary>
        [NotMapped]
        public String Buttons { get; set; }

        /// <summary>
        /// JSON string representing a list of buttons.
        /// </summary>
        [StringLength(2147483647)]
        [Column("Buttons")]
        public String EncryptedButtons
        {
            // Same encrypt-on-read, decrypt-on-write pairing as EncryptedData, applied to the
            // button list.
            get { return CryptographerFactory.Instance.Encrypt(Buttons); }
            set { Buttons = CryptographerFactory.Instance.Decrypt(value); }
        }

        #endregion

        #region Access

        /// <summary>
        /// Any exception from Find and a missing row both surface as ObjectNotFoundException, so a
        /// returned value is never null.
        /// </summary>
        public static MetaXchange Get(
            IValnerelDbContext context,
            Guid id)
        {
            MetaXchange entity;
            try { entity = context.MetaXchangeSet.Find(id); }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(
                    id, e, "MetaXchange {0}");
            }

            if (entity == null)
                throw new ObjectNotFoundException(
                    id, "MetaXchange {0}");

            return entity;
        }

        public static IQueryable<MetaXchange> Query(
            IValnerelDbContext context,
            string sort = "",
            int skip = 0,
            int take = int.MaxValue)
        {
            // Where runs before OrderBy, Skip and Take, so paging counts only non-deleted
            // exchanges.
            return 
                context.MetaXchangeSet
                .Cast<MetaXchange>()
                .Where(metaXchange => 
                    !metaXchange.IsDeleted)
                .OrderBy(sort)
                .Skip(skip)
                .Take(take);
        }

        public static MetaXchange Find(
            IValnerelDbContext context,
            Guid id)
        {
            // Returns whatever DbSets.FindWithoutException yields; unlike Get, it raises no
            // ObjectNotFoundException itself.
            return DbSets.FindWithoutException(
                context.MetaXchangeSet, id);
        }

        public static MetaXchange FindOrCreate(
            IValnerelDbContext context,
            Guid id)
        {
            MetaXchange metaXchange = null;

            // An empty id skips the lookup, so FindOrCreate(ctx, Guid.Empty) adds a new exchange
            // with Id Guid.Empty.
            if (id != Guid.Empty)
            {
                metaXchange = DbSets.FindWithoutException(
                    context.MetaXchangeSet, id);
            }

            if (metaXchange == null)
            {
                metaXchange = Create(context, id);
            }

            return metaXchange;
        }

        /// <summary>
        /// With the default argument the id is Guid.Empty. Only Id is set, so Batch, Semaphore,
        /// Type and Tag, all marked Required, are left for the caller.
        /// </summary>
        public static MetaXchange Create(
            IValnerelDbContext context,
            Guid id = new Guid())
        {
            var entity = new MetaXchange
            {
                Id = id,
            };
            context.MetaXchangeSet.Add(entity);
            return entity;
        }

        public static void Delete(
            IValnerelDbContext context,
            Guid id)
        {
            // Uses Get, so deleting an unknown id throws ObjectNotFoundException.
            Get(context, id).Delete(context);
        }

        public override void Delete(ICommonDbContext context)
        {
            var ctx = (IValnerelDbContext)context;
            // Attached files go first in both modes, so a soft delete still deletes them.
            DeleteExtension(ctx);
            if (UseSoftDelete)
            {
                IsDeleted = true;
                return;
            }
            ctx.MetaXchangeSet.Remove(this);
            
        }

        /// <summary>
        /// Typed overload that forwards, so callers with an IValnerelDbContext resolve here without
        /// casting.
        /// </summary>
        public void Delete(IValnerelDbContext context)
        {
            Delete((ICommonDbContext)context);
        }

        #endregion

        private void DeleteExtension(IValnerelDbContext context)
        {
            // The cast assumes QueryByParentId yields AttachedFile objects; each one is deleted
            // through its own Delete.
            foreach (var attachedFiles in
                AttachedFile.QueryByParentId(context, this.Id))
            {
                ((AttachedFile)attachedFiles).Delete(context);
            }
        }

        public void LoadAllLazyProperties()
        {
            // Touching the virtual Batch property forces its lazy load; the value is discarded.
            var dummy = this.Batch;
        }

        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            var visitor = v as IValnerelEntityVisitor;
            if (visitor == null)
            {
                // A null v throws NullReferenceException at v.GetType() instead of this message,
                // and args is ignored.
                throw new Exception(String.Format("Visitor '{0}' expected but '{1}' found.", typeof(IValnerelEntityVisitor).Name, v.GetType().Name));
            }
            visitor.VisitMetaXchange(this);
        }

        public MetaXchange MemberwiseClone()
        {
            // Shallow copy: the clone shares the same Batch reference.
            return base.MemberwiseClone() as MetaXchange;
        }

        public static IQueryable<IMetaXchange> QueryObsolete(IValnerelDbContext context)
        {
            // The enum names are computed before the query so the provider compares StateString
            // with plain string constants, here "Done" and "Failed".
            var stateDone = ExecState.Done.ToString();
            var stateFailed = ExecState.Failed.ToString();
            // An inner join on the batch id, so exchanges without a matching BatchLog row drop
            // out. IsDeleted is not checked here, so soft-deleted exchanges are included.
            var res = from mx in context.MetaXchangeSet.Cast<MetaXchange>()
                      join batch in context.BatchLogSet.Cast<BatchLog>()
                      on mx.Batch.Id equals batch.Id
                      where batch.StateString == stateDone ||
                            batch.StateString == stateFailed
                      select mx;
            return res;
        }

        public static IQueryable<IMetaXchange> QueryByBatchLog(IValnerelDbContext context, Guid batchLogId)
        {
            // Returns the non-deleted exchanges of the given batch, unordered and unpaged.
            return context.MetaXchangeSet.Cast<MetaXchange>()
                .Where(mx => !mx.IsDeleted && mx.Batch.Id.Equals(batchLogId));
        }
    }
}
