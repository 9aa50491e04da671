/*
 * Holds a set of TBFinanceLinks entities loaded through one cached TBFinanceLinksQuery. The query
 * is created lazily and tied to the collection's load callback and connection, as in the entity
 * class. GetDynamicQuery and HookupQuery let the base collection obtain and attach that query.
 * Save routes through DalDBManager.SaveCollectionWithRetry while RetryOperations is true.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esTBFinanceLinksCollection : esEntityCollection<TBFinanceLinks>
	{
		protected override string GetCollectionName() 
		{
			return "TBFinanceLinksCollection"; 
		}

		#region Dynamic Query Support
		
		[Browsable(false)]
		public TBFinanceLinksQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new TBFinanceLinksQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public bool Load(TBFinanceLinksQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		public override void Save()
		{
			if (this.RetryOperations)
			{
				// Clearing the flag means a nested Save on this collection during the retrying
				// call takes the base.Save path instead of recursing. The finally block restores
				// the flag even when the save throws.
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

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new TBFinanceLinksQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(TBFinanceLinksQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException if the base passes a query of another type.
			this.InitQuery((TBFinanceLinksQuery)query);
		}		
		#endregion
		
		private TBFinanceLinksQuery query;
		
		/// <summary>
		/// Public and true by default, so saves go through the retry helper unless a caller turns
		/// it off.
		/// </summary>
		public bool RetryOperations = true;
		
		#region IEsEntityCollection Members

		protected override IMetadata Meta
		{
			get { return TBFinanceLinksMetadata.Meta(); }
		}
		#endregion
	}
}
