/*
 * Stores a named piece of data for a contract. Tag and Data are kept in plain form in memory, and
 * only their encrypted forms are mapped to the Tag and Data columns. Static helpers look up, page,
 * create and delete rows through an IValnerelDbContext, and Create only adds the new object to
 * MetaDataSet. Deletion first removes the row's attached files, then either sets IsDeleted or
 * removes the entity, depending on the shared UseSoftDelete switch. Page-name lookups encrypt the
 * requested name and compare it with the stored ciphertext, so they rely on Encrypt giving the
 * same output for equal input.
 */
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class MetaData : EditableEntity, IMetaData, IEditableEntity, IEntity
    {
        #region Decorators

        /// <summary>
        /// Exposes Contract through the contract interface. The setter casts, so assigning an
        /// IContract that is not a Contract throws InvalidCastException, while null passes through.
        /// </summary>
        public virtual IContract ProxyContract { get { return this.Contract; } set { this.Contract = (Contract)value; } }

        /// <summary>
        /// Contract the data belongs to.
        /// </summary>
        [Required]
        public virtual Contract Contract { get; set; }

        [Required]
        public String Type { get; set; }

        /// <summary>
        /// Page name of the data.
        /// </summary>
        [NotMapped]
        public String Tag { get; set; }

        /// <summary>
        /// Page name of the data.
        /// </summary>
        [Required]
        [Column("Tag")]
        public String EncryptedTag
        {
            // Encrypts Tag on every read, so the mapped Tag column receives ciphertext. The setter
            // decrypts the value it is handed, which is how Tag gets filled when a row is loaded.
            get { return CryptographerFactory.Instance.Encrypt(Tag); }
            set { Tag = CryptographerFactory.Instance.Decrypt(value); }
        }

        [NotMapped]
        public String Data { get; set; }

        /// <summary>
        /// The length cap is int.MaxValue and applies to the ciphertext, not to the plain Data.
        /// </summary>
        [StringLength(2147483647)]
        [Column("Data")]
        public String EncryptedData
        {
            // Same pairing as EncryptedTag: plain Data is not mapped, and only this encrypted
            // value is read and written as the Data column.
            get { return CryptographerFactory.Instance.Encrypt(this.Data); }
            set { this.Data = CryptographerFactory.Instance.Decrypt(value); }
        }

        #endregion

        #region Access

        /// <summary>
        /// Strict lookup by key. Any exception from Find is wrapped, and a missing row also becomes
        /// ObjectNotFoundException, so callers never receive null.
        /// </summary>
        public static MetaData Get(
            IValnerelDbContext context,
            Guid id)
        {
            MetaData entity;
            try { entity = context.MetaDataSet.Find(id); }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(
                    id, e, "MetaData {0}");
            }

            if (entity == null)
                throw new ObjectNotFoundException(
                    id, "MetaData {0}");

            return entity;
        }

        public static IQueryable<MetaData> Query(
            IValnerelDbContext context,
            string sort = "",
            int skip = 0,
            int take = int.MaxValue)
        {
            // Soft-deleted rows are filtered before sorting and paging, so skip and take count
            // only live rows. For example, skip 20 and take 10 return the 21st to 30th non-deleted
            // rows in the order named by sort.
            return
                context.MetaDataSet
                .Cast<MetaData>()
                .Where(metaData =>
                    !metaData.IsDeleted)
                .OrderBy(sort)
                .Skip(skip)
                .Take(take);
        }

        public static MetaData Find(
            IValnerelDbContext context,
            Guid id)
        {
            // Lenient counterpart of Get: it raises no ObjectNotFoundException of its own and
            // returns whatever DbSets.FindWithoutException yields.
            return DbSets.FindWithoutException(
                context.MetaDataSet, id);
        }

        public static MetaData FindOrCreate(
            IValnerelDbContext context,
            Guid id)
        {
            MetaData metaData = null;

            // Guid.Empty skips the lookup entirely, so FindOrCreate(ctx, Guid.Empty) always adds a
            // new entity whose Id is Guid.Empty.
            if (id != Guid.Empty)
            {
                metaData = DbSets.FindWithoutException(
                    context.MetaDataSet, id);
            }

            if (metaData == null)
            {
                metaData = Create(context, id);
            }

            return metaData;
        }

        /// <summary>
        /// The default id is Guid.Empty. Only Id is set before the entity is added to MetaDataSet,
        /// so Contract, Type and Tag, all marked Required, are left for the caller to fill.
        /// </summary>
        public static MetaData Create(
            IValnerelDbContext context,
            Guid id = new Guid())
        {
            var entity = new MetaData
            {
                Id = id,
            };
            context.MetaDataSet.Add(entity);
            return entity;
        }

        public static void Delete(
            IValnerelDbContext context,
            Guid id)
        {
            // Goes through Get, so an unknown id throws ObjectNotFoundException instead of being
            // ignored.
            Get(context, id).Delete(context);
        }

        public override void Delete(ICommonDbContext context)
        {
            var ctx = (IValnerelDbContext)context;
            // Attached files are deleted first and in both modes, so even a soft delete removes
            // them.
            DeleteExtension(ctx);
            // UseSoftDelete is static, so the choice applies to every MetaData deleted in the
            // process, not to this row alone.
            if (UseSoftDelete)
            {
                IsDeleted = true;
                return;
            }
            ctx.MetaDataSet.Remove(this);

        }

        public void Delete(IValnerelDbContext context)
        {
            // Forwards to the override so typed and untyped callers share the same cascade and
            // soft-delete logic.
            Delete((ICommonDbContext)context);
        }

        #endregion

        private void DeleteExtension(IValnerelDbContext context)
        {
            // Each file whose parent id equals this entity's Id is deleted through its own Delete.
            // The cast assumes the query yields AttachedFile instances.
            foreach (var attachedFiles in
                AttachedFile.QueryByParentId(context, this.Id))
            {
                ((AttachedFile)attachedFiles).Delete(context);
            }
        }

        public void LoadAllLazyProperties()
        {
            // Reading the virtual Contract property is enough to trigger its lazy load; the value
            // itself is discarded.
            var dummy = this.Contract;
        }

        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            var visitor = v as IValnerelEntityVisitor;
            if (visitor == null)
            {
                // A null v reaches v.GetType() and throws NullReferenceException rather than this
                // message. The args parameter is not used.
                throw new Exception(String.Format("Visitor '{0}' expected but '{1}' found.", typeof(IValnerelEntityVisitor).Name, v.GetType().Name));
            }
            visitor.VisitMetaData(this);
        }

        public MetaData MemberwiseClone()
        {
            // Hides object.MemberwiseClone with a public typed version. The copy is shallow, so it
            // shares the same Contract reference.
            return base.MemberwiseClone() as MetaData;
        }

        public static IQueryable<MetaData> QueryByContract(IValnerelDbContext context, System.Guid contractId)
        {
            // Unlike Query, no ordering or paging is applied here; the caller composes those.
            return context.MetaDataSet.Where(it => !it.IsDeleted && it.Contract.Id == contractId);
        }

        public static MetaData GetByPageName(IValnerelDbContext context, System.Guid contractId, string pageName)
        {
            // The page name is encrypted once, outside the expression, so the query compares the
            // stored Tag column with a ready ciphertext value.
            var encryptedPageName = CryptographerFactory.Instance.Encrypt(pageName);
            // First throws InvalidOperationException when no live row matches; FindByPageName is
            // the variant that returns null instead.
            return context.MetaDataSet.First(it => !it.IsDeleted && it.Contract.Id == contractId && it.EncryptedTag == encryptedPageName);
        }

        public static MetaData FindByPageName(IValnerelDbContext context, System.Guid contractId, string pageName)
        {
            var encryptedPageName = CryptographerFactory.Instance.Encrypt(pageName);
            return context.MetaDataSet.FirstOrDefault(it => !it.IsDeleted && it.Contract.Id == contractId && it.EncryptedTag == encryptedPageName);
        }

        public static string TableName = "Valnerel_MetaData";
        public static string FkContract = "ContractId";

        /// <summary>
        /// Defaults to false, so Delete removes the entity from the set unless this is switched on.
        /// </summary>
        [NotMapped]
        public static Boolean UseSoftDelete = false;

        #region Explicit Interface Implementations
        /// <summary>
        /// Each explicit member below forwards straight to the inherited property, so the interface
        /// view and the class view read and write the same value.
        /// </summary>
        DateTime IEditableEntity.CreatedAt
        {
            get { return base.CreatedAt; }
            set { base.CreatedAt = value; }
        }

        Guid IEditableEntity.CreatedByUserId
        {
            get { return base.CreatedByUserId; }
            set { base.CreatedByUserId = value; }
        }

        Boolean IEditableEntity.IsArchived
        {
            get { return base.IsArchived; }
            set { base.IsArchived = value; }
        }

        Boolean IEditableEntity.IsDeleted
        {
            get { return base.IsDeleted; }
            set { base.IsDeleted = value; }
        }

        DateTime IEditableEntity.ModifiedAt
        {
            get { return base.ModifiedAt; }
            set { base.ModifiedAt = value; }
        }

        Guid IEditableEntity.ModifiedByUserId
        {
            get { return base.ModifiedByUserId; }
            set { base.ModifiedByUserId = value; }
        }

        Byte[] IEntity.ConcurrencyTimestamp
        {
            get { return base.ConcurrencyTimestamp; }
            set { base.ConcurrencyTimestamp = value; }
        }

        Guid IEntity.Id
        {
            get { return Id; }
            set { Id = value; }
        }
        #endregion
    }
}
