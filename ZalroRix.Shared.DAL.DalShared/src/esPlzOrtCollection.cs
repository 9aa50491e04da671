/*
 * Base collection of PlzOrt entities. It uses PlzOrtMetadata and keeps one cached PlzOrtQuery that
 * InitQuery wires to its load callback and connection. Save goes through
 * DalDBManager.SaveCollectionWithRetry unless RetryOperations is false.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esPlzOrtCollection : esEntityCollection<PlzOrt>
	{ 
		private PlzOrtQuery query;

		protected override IMetadata Meta
		{
			get
			{
				return PlzOrtMetadata.Meta();
			}
		}

		#region Fluent Query API
		[BrowsableAttribute( false )]
		public PlzOrtQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new PlzOrtQuery();
					InitQuery(query);
				}
				
				return query;
			}
		}

		public bool Load(PlzOrtQuery query)
		{
			this.query = query;
			InitQuery(this.query);

			return this.Query.Load();
		}
		#endregion

		#region Save
		/// <summary>
		/// Public switch; while it is false, Save calls base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		public override void Save()
		{
			// The flag is cleared for the duration of the retry call, so any Save on this
			// collection made while that call runs reaches base.Save instead of starting another
			// retry; finally restores the flag even if saving throws.
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		#endregion

		/// <summary>
		/// Shares the cached query with Query and Load, creating it on first use.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(query == null)
			{
				query = new PlzOrtQuery();
				InitQuery(query);
			}
		
			return query;
		}

		protected void InitQuery(PlzOrtQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for a query that is not a PlzOrtQuery.
			this.InitQuery((PlzOrtQuery)query);
		}

		protected override string GetCollectionName()
		{
			return "PlzOrtCollection";
		}
	}
}
