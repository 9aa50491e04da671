/*
 * Stores named proxy endpoints (host, port and optional credentials) as Entity Framework entities
 * in IValnerelDbContext.ProxySet. Lookups go by Id or by exact name, paging skips soft-deleted
 * rows, and Create adds a new row to the context for the next save. Deleting a proxy first deletes
 * the AttachedFile rows whose parent is this proxy. It then flags or removes the proxy according
 * to the shared static UseSoftDelete switch.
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
	/// <summary>Proxy implementation type logic</summary>
	public class Proxy : EditableEntity, IProxy
	{
		#region Properties

		[Required]
		[StringLength(256)]
		public string Name { get; set; }
		[Required]
		[StringLength(256)]
		public string Host { get; set; }
		[Required]
		public int Port { get; set; }
		[StringLength(256)]
		public string Userid { get; set; }
		[StringLength(256)]
		public string Password { get; set; }

		#endregion

		#region Statics

		[NotMapped]
		public static bool UseSoftDelete;

		public static Proxy Get(IValnerelDbContext context, Guid id)
		{
			Proxy entity;
			try
			{
				entity = context.ProxySet.Find(id);
			}
			catch (Exception ex)
			{
				throw new ObjectNotFoundException(id, ex, "Proxy {0}");
			}

			if (entity == null)
			{
				throw new ObjectNotFoundException(id, "Proxy {0}");
			}

			return entity;
		}

		/// <summary>
		/// Skips soft-deleted rows, orders by the sort string, then pages; the default take of
		/// int.MaxValue returns every remaining row.
		/// </summary>
		public static IQueryable<Proxy> Query(IValnerelDbContext context, string sort = "", int skip = 0, int take = int.MaxValue)
		{
			return context.ProxySet
				.Cast<Proxy>()
				.Where(proxy => !proxy.IsDeleted)
				.OrderBy(sort)
				.Skip(skip)
				.Take(take);
		}

		public static Proxy Find(IValnerelDbContext context, Guid id)
		{
			return context.ProxySet.FindWithoutException(id);
		}

		/// <summary>
		/// Returns the first row whose Name equals name, or null; soft-deleted rows are not
		/// filtered out here.
		/// </summary>
		public static Proxy FindByName(IValnerelDbContext context, string name)
		{
			return context.ProxySet.FirstOrDefault(entity => entity.Name.Equals(name));
		}

		/// <summary>
		/// Same lookup as FindByName, but a missing name becomes ObjectNotFoundException.
		/// </summary>
		public static Proxy GetByName(IValnerelDbContext context, string name)
		{
			var entity = FindByName(context, name);
			if (entity == null)
			{
				throw new ObjectNotFoundException(name, "Proxy with name \"{0}\" (case sensitive)");
			}

			return entity;
		}

		public static Proxy FindOrCreate(IValnerelDbContext context, Guid id)
		{
			Proxy entity = null;
			if (id != Guid.Empty)
			{
				entity = context.ProxySet.FindWithoutException(id);
			}
			if (entity == null)
			{
				entity = Create(context, id);
			}

			return entity;
		}

		public static Proxy Create(IValnerelDbContext context, Guid id = default(Guid))
		{
			var entity = new Proxy
			{
				Id = id,
			};
			context.ProxySet.Add(entity);
			return entity;
		}

		#endregion

		#region Delete

		public static void Delete(IValnerelDbContext context, Guid id)
		{
			// Get throws first if the Id is unknown, so nothing is deleted for a missing proxy.
			Get(context, id).Delete(context);
		}

		public override void Delete(ICommonDbContext context)
		{
			var realContext = (IValnerelDbContext)context;
			DeleteExtension(realContext);
			if (UseSoftDelete)
			{
				IsDeleted = true;
				return;
			}

			realContext.ProxySet.Remove(this);
		}

		public void Delete(IValnerelDbContext context)
		{
			Delete((ICommonDbContext)context);
		}

		private void DeleteExtension(IValnerelDbContext context)
		{
			foreach (var each in AttachedFile.QueryByParentId(context, this.Id))
			{
				((AttachedFile)each).Delete(context);
			}
		}

		#endregion
			
		public void LoadAllLazyProperties()
		{
		}

		#region Visitor pattern
		
		/// <summary>
		/// args is ignored; a visitor that is not an IValnerelEntityVisitor raises a plain
		/// Exception, and any other visitor is routed to VisitProxy.
		/// </summary>
		public override void Accept(IEntityVisitor v, object[] args = null)
		{
			var realV = v as IValnerelEntityVisitor;

			if (!(v is IValnerelEntityVisitor))
			{
				throw new Exception(string.Format("Visitor '{0}' expected but '{1}' found.", "IValnerelEntityVisitor", v.GetType().Name));
			}
			realV.VisitProxy(this);
		}

		#endregion

		/// <summary>
		/// Hides Object.MemberwiseClone to make it public and typed; the copy is shallow and keeps
		/// the same Id.
		/// </summary>
		public new Proxy MemberwiseClone()
		{
			return base.MemberwiseClone() as Proxy;
		}

		/// <summary>
		/// Checks by Id only, so a soft-deleted row still counts as existing.
		/// </summary>
		public static bool Exists(IValnerelDbContext context, Guid id)
		{
			return context.ProxySet.Any(p => p.Id == id);
		}

		
		/// <summary>
		/// Excludes soft-deleted rows and uses First, so no match throws InvalidOperationException
		/// rather than ObjectNotFoundException.
		/// </summary>
		public static Proxy GetByNameExt(IValnerelDbContext context, string name)
		{
			return context.ProxySet.First(m => !m.IsDeleted && m.Name.Equals(name));
		}
	}
}
