/*
 * Abstract EntitySpaces collection base for BankFeature entities: it names its metadata and
 * collection, keeps one cached BankFeatureQuery for loading, and routes Save through a retry
 * helper guarded by a flag.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	abstract public class esBankFeatureCollection : esEntityCollection<BankFeature>
	{
		protected override IMetadata Meta
		{
			get
			{
				return BankFeatureMetadata.Meta();
			}
		}

        protected override string GetCollectionName()
        {
            return "BankFeatureCollection";
        }

		#region Query Logic
		[Browsable(false)]
		public BankFeatureQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new BankFeatureQuery();
					this.InitQuery(query);
				}
				
				return query;
			}
		}

		public bool Load(BankFeatureQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// While true, the next Save goes through DalDBManager.SaveCollectionWithRetry.
		/// </summary>
		public bool RetryOperations = true;

        public override void Save()
		{
			if(this.RetryOperations == true)
			{
				// Cleared before the helper runs, so any Save on this collection during that call
				// goes straight to base.Save; finally restores the flag even if saving throws.
				this.RetryOperations = false;
                try { DalDBManager.SaveCollectionWithRetry(this); } finally { this.RetryOperations = true; }
			}
			else
			{
				base.Save();
			}
		}
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new BankFeatureQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected void InitQuery(BankFeatureQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		override protected void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for any query that is not a BankFeatureQuery.
			this.InitQuery((BankFeatureQuery)query);
		}
		#endregion
		
		private BankFeatureQuery query;
	}
}
