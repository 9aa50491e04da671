/*
 * Links a stored file reference to an owning record that is identified only by the Parent Guid,
 * with an optional Tag to tell several files of one parent apart. Static helpers wrap the
 * context's AttachedFileSet for lookup, paging, creation and removal. Further helpers filter by
 * parent or by the referenced file's Id, optionally narrowed by tag. Get throws
 * ObjectNotFoundException when a lookup fails or finds nothing, and the static Delete goes through
 * Get first. Contract deletes these rows by Parent with raw SQL against TableName when a contract
 * is deleted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using IQueryable = System.Linq.IQueryable;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
    public class AttachedFile : Entity, IAttachedFile
    {
        [Required] public Guid Parent { get; set; }
        /// <summary>
        /// Interface-typed view of FileRef; the setter casts, so assigning an IFileReference that
        /// is not a FileReference throws InvalidCastException, while null passes through.
        /// </summary>
        public virtual IFileReference ProxyFileRef { get => FileRef; set => FileRef = (FileReference)value; }
        [Required] public virtual FileReference FileRef { get; set; }

        [StringLength(256)] public string Tag { get; set; }

        /// <summary>
        /// Raw table name used by Contract's SQL cleanup to delete attachments by Parent; as a
        /// mutable static, a change affects every caller.
        /// </summary>
        public static string TableName = "Valnerel_AttachedFile";
        public static string FkFileRef = "FileId";

        public static AttachedFile Get(IValnerelDbContext context, Guid id)
        {
            AttachedFile attachedFile;
            try
            {
                // Any exception from the lookup is wrapped together with the id, so callers see
                // one exception type whether the query failed or the row was absent.
                attachedFile = context.AttachedFileSet.Find(id);
            }
            catch (Exception e)
            {
                throw new ObjectNotFoundException(id, e, "AttachedFile {0}");
            }

            if (attachedFile == null)
            {
                throw new ObjectNotFoundException(id, "AttachedFile {0}");
            }

            return attachedFile;
        }

        /// <summary>
        /// sort is a property-name string handed to OrderBy unchanged; skip and take page the
        /// ordered result, and the default take returns everything after skip.
        /// </summary>
        public static IQueryable<AttachedFile> Query(IValnerelDbContext context, string sort = "", int skip = 0,
            int take = int.MaxValue)
        {
            return context
                .AttachedFileSet
                .Cast<AttachedFile>()
                .Select(attachedFile => attachedFile)
                .OrderBy(sort)
                .Skip(skip)
                .Take(take);
        }

        public static AttachedFile Find(IValnerelDbContext context, Guid id)
        {
            return context.AttachedFileSet.FindWithoutException(id);
        }

        public static AttachedFile FindOrCreate(IValnerelDbContext context, Guid id)
        {
            AttachedFile result = null;
            // An empty id skips the lookup, so FindOrCreate with Guid.Empty always adds a new
            // entity with that id.
            if (id != Guid.Empty)
            {
                result = context.AttachedFileSet.FindWithoutException(id);
            }

            if (result == null)
            {
                result = AttachedFile.Create(context, id);
            }

            return result;
        }

        /// <summary>
        /// The new entity is added to the set right away; Parent and FileRef are required, so the
        /// caller must fill them before saving.
        /// </summary>
        public static AttachedFile Create(IValnerelDbContext context, Guid id = new Guid())
        {
            var attachedFile = new AttachedFile {Id = id};
            context.AttachedFileSet.Add(attachedFile);
            return attachedFile;
        }

        public static void Delete(IValnerelDbContext context, Guid id)
        {
            Get(context, id).Delete(context);
        }

        /// <summary>
        /// The context must also be an IValnerelDbContext, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public override void Delete(ICommonDbContext context)
        {
            ((IValnerelDbContext) context).AttachedFileSet.Remove(this);
        }

        public void Delete(IValnerelDbContext context)
        {
            Delete((ICommonDbContext) context);
        }

        public void LoadAllLazyProperties()
        {
            // Reading the virtual FileRef makes the navigation load now rather than on a later
            // first access.
            _ = FileRef;
        }

        #region Database-Handling

        public override void Accept(IEntityVisitor v, object[] args = null)
        {
            // Only Valnerel visitors can handle this entity; any other visitor type is rejected
            // with a plain Exception naming both types.
            if (!(v is IValnerelEntityVisitor visitor))
            {
                throw new Exception($"Visitor '{nameof(IValnerelEntityVisitor)}' expected but '{v.GetType().Name}' found.");
            }
            
            visitor.VisitAttachedFile(this);
        }

        #endregion

        public AttachedFile MemberwiseClone()
        {
            return base.MemberwiseClone() as AttachedFile;
        }

        public static IQueryable<IAttachedFile> QueryByParentId(IValnerelDbContext context, Guid parentId)
        {
            return context.AttachedFileSet.Cast<AttachedFile>().Where(fi => fi.Parent.Equals(parentId));
        }

        public static IQueryable<IAttachedFile> QueryByParentId(IValnerelDbContext context, Guid parentId, string tag)
        {
            // Narrows the parent filter to rows whose Tag equals the given tag.
            return context.AttachedFileSet.Cast<AttachedFile>().Where(fi => fi.Parent.Equals(parentId) && fi.Tag.Equals(tag));
        }

        public static IQueryable<IAttachedFile> QueryByFileId(IValnerelDbContext context, Guid fileId)
        {
            // Filters through the FileRef navigation, so it matches the referenced file's Id, not
            // this entity's own Id.
            return context.AttachedFileSet.Cast<AttachedFile>().Where(fi => fi.FileRef.Id.Equals(fileId));
        }

        public static IQueryable<IAttachedFile> QueryByFileId(IValnerelDbContext context, Guid fileId, string tag)
        {
            return context.AttachedFileSet.Cast<AttachedFile>().Where(fi => fi.FileRef.Id.Equals(fileId) && fi.Tag.Equals(tag));
        }

        #region IEntity Implementation

        /// <summary>
        /// Explicit IEntity members forward to the base Entity values, so the interface and the
        /// class share one storage.
        /// </summary>
        byte[] IEntity.ConcurrencyTimestamp
        {
            get => base.ConcurrencyTimestamp;
            set => base.ConcurrencyTimestamp = value;
        }

        Guid IEntity.Id
        {
            get => base.Id;
            set => base.Id = value;
        }

        #endregion
    }
}
