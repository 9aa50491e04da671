/*
 * Holds StandingOrder entities for EntitySpaces. It creates a StandingOrderQuery on first use, or
 * adopts one passed to Load, and binds each query to this collection's load callback and
 * connection. Save hands the work to a retry helper.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL.DalShared;
	
	
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esStandingOrderCollection : esEntityCollection<StandingOrder>
	{
		private StandingOrderQuery query;

		public bool RetryOperations = true;

		protected esStandingOrderCollection()
		{
		}

		override protected IMetadata Meta { get { return StandingOrderMetadata.Meta(); } }

		protected override string GetCollectionName()
		{
			return "StandingOrderCollection";
		}

		#region Query Logic

		[Browsable(false)]
		public StandingOrderQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new StandingOrderQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Replaces any earlier query with the caller's and binds it first, so the Query property
		/// then returns this same instance for the load.
		/// </summary>
		public bool Load(StandingOrderQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return Query.Load();
		}

		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new StandingOrderQuery();
				InitQuery(this.query);
			}
			return this.query;
		}

		/// <summary>
		/// A connection already set on the query is kept; only a query without one inherits the
		/// collection's connection.
		/// </summary>
		protected void InitQuery(StandingOrderQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			InitQuery((StandingOrderQuery)query);
		}

		#endregion

		public override void Save()
		{
			// The flag is cleared while the helper runs, so any Save reached during that call goes
			// straight to base.Save. The finally block restores the flag even when saving throws.
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
	}
}
