/*
 * Represents a session bound to one Contract, carrying allow and active flags and sequence
 * counters, stored in IValnerelDbContext.SessionSet. The SessionType enum is not mapped directly.
 * Saving writes it to the TypeString column before each save, and Materialized parses it back
 * after each load, so queries must filter on TypeString. Static helpers look up, page, create and
 * find sessions by contract. Deleting a session touches no related rows; it is flagged or removed
 * according to UseSoftDelete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Sellaza.Welletro.Common.Database;
using Sellaza.Welletro.Common.Database.Common;
using Sellaza.Welletro.Common.Database.Entities;
using Sellaza.Welletro.Common.Database.Interfaces;
using Sellaza.Welletro.DotNetExtensions.Attributes;
using Sellaza.Welletro.Valnerel.EntityContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Valnerel.Data.Entities
{
	/// <summary>Session implementation type logic</summary>
	public class Session : EditableEntity, ISession
	{
		#region Properties

		/// <summary>
		/// Kept in memory only; its persisted form is TypeString, refreshed in Saving and restored
		/// in Materialized.
		/// </summary>
		[Required]
		[IsStringEnum]
		[NotMapped]
		public SessionType Type { get; set; }

		/// <summary>
		/// Exposes Contract through the contract interface; the setter casts, so assigning an
		/// IContract that is not a Contract throws InvalidCastException.
		/// </summary>
		public virtual IContract ProxyContract
		{
			get
			{
				return this.Contract;
			}
			set
			{
				this.Contract = (Contract)value;
			}
		}
		[Required]
		public Contract Contract { get; set; }
		[Required]
		public bool IsAllowed { get; set; }
		[Required]
		public bool IsActive { get; set; }
		public int SequenceNumber { get; set; }
		public DateTime? SequenceErrorAt { get; set; }
		public int ExpectedSequenceNumber { get; set; }
		public int SentSequenceNumber { get; set; }

		#endregion

		#region Statics

		public static string TableName = "Valnerel_Session";
		public static string FkContract = "ContractId";
		/// <summary>
		/// Static and shared by every Session; false means Delete removes the row instead of
		/// flagging it.
		/// </summary>
		[NotMapped]
		public static bool UseSoftDelete = false;

		public static Session Get(IValnerelDbContext context, Guid id)
		{
			Session entity;
			try
			{
				entity = context.SessionSet.Find(id);
			}
			catch (Exception ex)
			{
				throw new ObjectNotFoundException(id, ex, "Session {0}");
			}

			if (entity == null)
			{
				throw new ObjectNotFoundException(id, "Session {0}");
			}

			return entity;
		}

		public static IQueryable<Session> Query(IValnerelDbContext context, string sort = "", int skip = 0, int take = int.MaxValue)
		{
			return context.SessionSet
				.Cast<Session>()
				.Where(session => !session.IsDeleted)
				.OrderBy(sort)
				.Skip(skip)
				.Take(take);
		}

		public static Session Find(IValnerelDbContext context, Guid id)
		{
			return context.SessionSet.FindWithoutException(id);
		}

		public static Session FindOrCreate(IValnerelDbContext context, Guid id)
		{
			Session entity = null;
			// With Guid.Empty no lookup is made, and a new session with an empty Id is added.
			if (id != Guid.Empty)
			{
				entity = context.SessionSet.FindWithoutException(id);
			}
			if (entity == null)
			{
				entity = Create(context, id);
			}

			return entity;
		}

		public static Session Create(IValnerelDbContext context, Guid id = default(Guid))
		{
			var entity = new Session
			{
				Id = id,
			};
			context.SessionSet.Add(entity);
			return entity;
		}

		#endregion

		#region Delete

		public static void Delete(IValnerelDbContext context, Guid id)
		{
			Get(context, id).Delete(context);
		}

		/// <summary>
		/// Unlike FileReference and Proxy, there is no cascade step before choosing between
		/// flagging and removal.
		/// </summary>
		public override void Delete(ICommonDbContext context)
		{
			var realContext = (IValnerelDbContext)context;
			if (UseSoftDelete)
			{
				IsDeleted = true;
				return;
			}

			realContext.SessionSet.Remove(this);
		}

		public void Delete(IValnerelDbContext context)
		{
			Delete((ICommonDbContext)context);
		}

		#endregion
			
		public void LoadAllLazyProperties()
		{
		}

		#region Enumeration property: Type

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Column("Type")]
		public string TypeString { get; private set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Saving()
		{
			// base.Saving runs first; TypeString must be set here before the row is written, or a
			// changed Type would not reach the database.
			base.Saving();
			TypeString = DbEnums.GetDbString(Type);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Materialized()
		{
			base.Materialized();
			// Type is rebuilt from the column value just loaded; until this runs, Type holds its
			// default.
			Type = DbEnums.Parse<SessionType>(TypeString, this);
		}

		#endregion
		
		#region Visitor pattern
		
		public override void Accept(IEntityVisitor v, object[] args = null)
		{
			var realV = v as IValnerelEntityVisitor;

			if (!(v is IValnerelEntityVisitor))
			{
				throw new Exception(string.Format("Visitor '{0}' expected but '{1}' found.", "IValnerelEntityVisitor", v.GetType().Name));
			}
			realV.VisitSession(this);
		}

		#endregion

		public new Session MemberwiseClone()
		{
			return base.MemberwiseClone() as Session;
		}

		/// <summary>
		/// Filters on TypeString, the mapped column that stores Type, so Entity Framework can
		/// translate the query to SQL. Only the first match is returned if a contract has
		/// several.
		/// </summary>
		public static Session FindByContract(IValnerelDbContext context, Guid contractId, SessionType t)
		{
			var typeString = DbEnums.GetDbString(t);
			return context.SessionSet.Where(it => !it.IsDeleted && it.Contract.Id == contractId && it.TypeString == typeString).FirstOrDefault();
		}

		
		/// <summary>
		/// Returns all non-deleted sessions of the contract, unsorted, as a query not yet executed.
		/// </summary>
		public static IQueryable<Session> QueryByContract(IValnerelDbContext context, Guid contractId)
		{
			return context.SessionSet.Where(it => !it.IsDeleted && it.Contract.Id == contractId);
		}
	}
}
