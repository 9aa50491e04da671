/*
 * Persists metadata about a stored file (original name, paths, size, modification time, checksum
 * and subdirectory) as an Entity Framework entity reached through
 * IValnerelDbContext.FileReferenceSet. Static helpers look rows up by Id, with Get throwing and
 * Find returning null, page through rows that are not soft-deleted, and create new rows already
 * added to the context. Deleting a reference first deletes every AttachedFile linked to it as
 * parent or as file. It then either flags the row or removes it, according to the class-wide
 * UseSoftDelete switch, and nothing is written until the context is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Common;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Attributes;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
	/// <summary>Filereference implementation type logic</summary>
	public class FileReference : EditableEntity, IFileReference
	{
		#region Properties

		[Required]
		[StringLength(256)]
		public string OriginalName { get; set; }
		[StringLength(256)]
		public string OriginalPath { get; set; }
		[StringLength(256)]
		public string OriginalShortName { get; set; }
		[StringLength(256)]
		public string OriginalShortPath { get; set; }
		[Required]
		[StringLength(256)]
		public string SubDir { get; set; }
		[Required]
		public string Format { get; set; }
		[Required]
		public DateTime OriginalLastModified { get; set; }
		/// <summary>
		/// Stored as int, so sizes above int.MaxValue (2,147,483,647 bytes) cannot be represented.
		/// </summary>
		[Required]
		public int OriginalFileSize { get; set; }
		[Required]
		[StringLength(32)]
		public string CheckSum { get; set; }

		#endregion

		#region Statics

		/// <summary>
		/// Static, so one setting governs every FileReference in the process; it defaults to false,
		/// which means Delete removes the row.
		/// </summary>
		[NotMapped]
		public static bool UseSoftDelete;

		public static FileReference Get(IValnerelDbContext context, Guid id)
		{
			FileReference entity;
			// Any exception from Find, like a missing row, is reported as ObjectNotFoundException,
			// so callers handle one failure type.
			try
			{
				entity = context.FileReferenceSet.Find(id);
			}
			catch (Exception ex)
			{
				throw new ObjectNotFoundException(id, ex, "FileReference {0}");
			}

			if (entity == null)
			{
				throw new ObjectNotFoundException(id, "FileReference {0}");
			}

			return entity;
		}

		public static IQueryable<FileReference> Query(IValnerelDbContext context, string sort = "", int skip = 0, int take = int.MaxValue)
		{
			return context.FileReferenceSet
				.Cast<FileReference>()
				.Where(fileReference => !fileReference.IsDeleted)
				.OrderBy(sort)
				.Skip(skip)
				.Take(take);
		}

		public static FileReference Find(IValnerelDbContext context, Guid id)
		{
			return context.FileReferenceSet.FindWithoutException(id);
		}

		public static FileReference FindOrCreate(IValnerelDbContext context, Guid id)
		{
			FileReference entity = null;
			// Guid.Empty skips the lookup, so a new entity is created with its Id still empty.
			if (id != Guid.Empty)
			{
				entity = context.FileReferenceSet.FindWithoutException(id);
			}
			if (entity == null)
			{
				entity = Create(context, id);
			}

			return entity;
		}

		public static FileReference Create(IValnerelDbContext context, Guid id = default(Guid))
		{
			var entity = new FileReference
			{
				Id = id,
			};
			context.FileReferenceSet.Add(entity);
			return entity;
		}

		#endregion

		#region Delete

		public static void Delete(IValnerelDbContext context, Guid id)
		{
			Get(context, id).Delete(context);
		}

		public override void Delete(ICommonDbContext context)
		{
			var realContext = (IValnerelDbContext)context;
			// Linked attached files are deleted before the soft or hard decision, so they are
			// processed even when this row is only flagged.
			DeleteExtension(realContext);
			if (UseSoftDelete)
			{
				IsDeleted = true;
				return;
			}

			realContext.FileReferenceSet.Remove(this);
		}

		public void Delete(IValnerelDbContext context)
		{
			// The cast leaves the override as the only applicable overload; passing
			// IValnerelDbContext directly would select this method again and recurse.
			Delete((ICommonDbContext)context);
		}

		private void DeleteExtension(IValnerelDbContext context)
		{
			foreach (var each in AttachedFile.QueryByParentId(context, this.Id))
			{
				((AttachedFile)each).Delete(context);
			}

			foreach (var each in AttachedFile.QueryByFileId(context, this.Id))
			{
				((AttachedFile)each).Delete(context);
			}
		}

		#endregion
			
		public void LoadAllLazyProperties()
		{
		}

		#region Visitor pattern
		
		public override void Accept(IEntityVisitor v, object[] args = null)
		{
			var realV = v as IValnerelEntityVisitor;

			if (!(v is IValnerelEntityVisitor))
			{
				throw new Exception(string.Format("Visitor '{0}' expected but '{1}' found.", "IValnerelEntityVisitor", v.GetType().Name));
			}
			realV.VisitFileReference(this);
		}

		#endregion

		public new FileReference MemberwiseClone()
		{
			return base.MemberwiseClone() as FileReference;
		}
	}
}
