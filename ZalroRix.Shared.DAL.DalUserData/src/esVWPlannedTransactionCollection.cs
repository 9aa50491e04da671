/*
 * Base collection for VWPlannedTransaction rows on EntitySpaces, which ties a
 * VWPlannedTransactionQuery to the collection and routes Save through a shared retry helper.
 * Query, Load, GetDynamicQuery and HookupQuery each pass their query through InitQuery, which
 * links the query's load callback and connection to this collection.
 */
#region Using directives

using System;
using System.Data.Common;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWPlannedTransactionCollection : esEntityCollection<VWPlannedTransaction>
	{
		VWPlannedTransactionQuery query;
		protected override IMetadata Meta { get { return VWPlannedTransactionMetadata.Meta(); } }
		protected override string GetCollectionName() { return "VWPlannedTransactionCollection" ; }

		[System.ComponentModel.Browsable(false)] 
		public VWPlannedTransactionQuery Query 
		{
			get 
			{ 
				if(this.query == null) 
				{ 
					this.query = new VWPlannedTransactionQuery(); 
					this.InitQuery(this.query);
				}
				return this.query; 
			}
		}
		/// <summary>
		/// The given query replaces any earlier one; a null argument fails inside InitQuery.
		/// </summary>
		public bool Load(VWPlannedTransactionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		public override void Save()
		{
			// The flag is cleared while the helper runs, so a Save that the helper makes on this
			// collection takes the base.Save path instead of recursing. The flag is restored even
			// if the helper throws.
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{ 
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this); 
				}
				finally { this.RetryOperations = true; }
			}
			else
			{
				base.Save();
			}
		}

		protected override esDynamicQuery GetDynamicQuery() 
		{
			if(this.query == null) 
			{ 
				this.query = new VWPlannedTransactionQuery(); 
				this.InitQuery(this.query);
			}
			return this.query; 
		}
		protected void InitQuery(VWPlannedTransactionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// A connection already set on the query is kept; only a query without one takes the
			// collection's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWPlannedTransactionQuery)query);
		}

		public bool RetryOperations = true;
		
	}
}
