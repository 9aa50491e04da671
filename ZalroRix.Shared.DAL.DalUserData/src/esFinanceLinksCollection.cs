/*
 * Base collection for FinanceLinks entities. It keeps a lazily created FinanceLinksQuery that
 * fills this collection and shares its connection. Save goes through
 * DalDBManager.SaveCollectionWithRetry while RetryOperations is true.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esFinanceLinksCollection : esEntityCollection<FinanceLinks>
	{
		public bool RetryOperations = true;

		override protected IMetadata Meta
		{
			get
			{
				return FinanceLinksMetadata.Meta();
			}
		}

 		override protected string GetCollectionName()
		{	
			return "FinanceLinksCollection";
 		}

		/// <summary>
		/// Returns an instance of the FinanceLinksQuery class that is associated 
		/// with the collection.
		/// </summary>
		[BrowsableAttribute( false )]
		public FinanceLinksQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new FinanceLinksQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public bool Load(FinanceLinksQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

		/// <summary>
		/// The flag is cleared during the retrying save, so any Save call on this collection made
		/// meanwhile goes straight to base.Save. The finally block restores the flag even when the
		/// save throws.
		/// </summary>
		public override void Save()
		{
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
				base.Save();
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new FinanceLinksQuery();
				this.InitQuery(query);
			}
			
			return query;
		}
		
		private FinanceLinksQuery query;
		
		protected void InitQuery(FinanceLinksQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// The incoming query must be a FinanceLinksQuery; any other type throws
		/// InvalidCastException.
		/// </summary>
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((FinanceLinksQuery)query);
		}
	}
}
