/*
 * Stores a file reference whose binary content is kept plain in Data, while only the encrypted
 * bytes are mapped, to the column named Number. Static helpers fetch, page, create and delete rows
 * through IValnerelDbContext. Deleting first removes attached-file records that point at this file
 * either as parent or as file. It then runs the inherited FileReference delete, and finally sets
 * IsDeleted or removes the row depending on UseSoftDelete. Explicit interface members forward to
 * the inherited properties, so every view of the entity reads the same values.
 */
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;


namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class SecuredFile : FileReference, ISecuredFile
    {
        #region Access

        /// <summary>
        /// Any exception from Find and a missing row both become ObjectNotFoundException, so
        /// callers never see null.
        /// </summary>
        public static SecuredFile Get(
            IValnerelDbContext context,
            Guid id)
        {
            SecuredFile entity;
            try { entity = context.SecuredFileSet.Find(id); }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(
                    id, e, "SecuredFile {0}");
            }

            if (entity == null)
                throw new ObjectNotFoundException(
                    id, "SecuredFile {0}");

            return entity;
        }

        public static IQueryable<SecuredFile> Query(
            IValnerelDbContext context,
            string sort = "",
            int skip = 0,
            int take = int.MaxValue)
        {
            // Only non-deleted files are returned, filtered before sorting and paging, so skip and
            // take count live rows.
            return context.SecuredFileSet
                .Cast<SecuredFile>()
                .Where(securedFile => !securedFile.IsDeleted)
                .OrderBy(sort)
                .Skip(skip)
                .Take(take);
        }

        public static SecuredFile Find(
            IValnerelDbContext context,
            Guid id)
        {
            // No ObjectNotFoundException is raised here; the result is whatever
            // DbSets.FindWithoutException returns.
            return DbSets.FindWithoutException(
                context.SecuredFileSet, id);
        }

        public static SecuredFile FindOrCreate(
            IValnerelDbContext context,
            Guid id)
        {
            SecuredFile securedFile = null;

            // Guid.Empty bypasses the lookup, so FindOrCreate(ctx, Guid.Empty) always adds a new
            // file with Id Guid.Empty.
            if (id != Guid.Empty)
            {
                securedFile = DbSets.FindWithoutException(
                    context.SecuredFileSet, id);
            }

            if (securedFile == null)
            {
                securedFile = Create(context, id);
            }

            return securedFile;
        }

        /// <summary>
        /// The default id is Guid.Empty. Only Id is set, and the entity is added to SecuredFileSet
        /// without any content in Data.
        /// </summary>
        public static SecuredFile Create(
            IValnerelDbContext context,
            Guid id = new Guid())
        {
            var entity = new SecuredFile
            {
                Id = id,
            };
            context.SecuredFileSet.Add(entity);
            return entity;
        }

        public static void Delete(
            IValnerelDbContext context,
            Guid id)
        {
            // Goes through Get, so an unknown id throws ObjectNotFoundException.
            Get(context, id).Delete(context);
        }

        public override void Delete(ICommonDbContext context)
        {
            var ctx = (IValnerelDbContext)context;
            // Attachment records are removed in both delete modes, before the inherited
            // FileReference delete and before this row is flagged or removed.
            DeleteExtension(ctx);
            base.Delete(context);
            if (UseSoftDelete)
            {
                IsDeleted = true;
                return;
            }
            ctx.SecuredFileSet.Remove(this);
        }

        #endregion

        private void DeleteExtension(IValnerelDbContext context)
        {
            // This loop covers records attached under this file as their parent.
            foreach (var attachedFile in
                AttachedFile.QueryByParentId(context, this.Id))
            {
                ((AttachedFile)attachedFile).Delete(context);
            }

            // This loop covers records that reference this file as their file.
            foreach (var attachedFile in
                AttachedFile.QueryByFileId(context, this.Id))
            {
                ((AttachedFile)attachedFile).Delete(context);
            }
        }

        /// <summary>
        /// Empty because this class declares no navigation property to load.
        /// </summary>
        public void LoadAllLazyProperties()
        { }

        /// <summary>
        /// Accepts only an IValnerelEntityVisitor; any other visitor throws.
        /// </summary>
        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            var visitor = v as IValnerelEntityVisitor;
            if (visitor == null)
            {
                throw new Exception(String.Format("Visitor '{0}' expected but '{1}' found.", typeof(IValnerelEntityVisitor).Name, v.GetType().Name));
            }
            visitor.VisitSecuredFile(this);
        }

        public SecuredFile MemberwiseClone()
        {
            // Shallow copy: the Data byte array is shared between the original and the clone.
            return base.MemberwiseClone() as SecuredFile;
        }

        #region Explicit Interface Implementations
        /// <summary>
        /// Each explicit member below forwards to the inherited property, so interface and class
        /// access hit the same value.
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

        #region Decorators

        /// <summary>
        /// Binary data associated with the entity, in plain form.
        /// </summary>
        [NotMapped]
        public Byte[] Data { get; set; }

        /// <summary>
        /// Binary data associated with the entity. 
        /// Must be no longer than 2,147,483,647 bytes.
        /// </summary>
        [Column("Number")]
        [MaxLength(2147483647)]
        public Byte[] EncryptedData
        {
            // Encrypts the whole byte array on each read and decrypts on write, so the Number
            // column holds ciphertext; the 2,147,483,647 cap applies to the encrypted bytes.
            get { return CryptographerFactory.Instance.Encrypt(Data); }
            set { Data = CryptographerFactory.Instance.Decrypt(value); }
        }

        #endregion
    }
}
