/*
 * Abstract collection base for VWAccountTransactionMaxDate entities. Save runs through
 * DalDBManager.SaveCollectionWithRetry. RetryOperations serves as a re-entry flag. The first Save
 * clears it and calls the helper, so any Save reached while it is false goes straight to
 * base.Save. The finally block sets it back to true even if the helper throws. Query, Load and
 * GetDynamicQuery share one query field, each set up by InitQuery.
 */
using System;
using System.Data.Common;
using System.ComponentModel;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWAccountTransactionMaxDateCollection : esEntityCollection<VWAccountTransactionMaxDate>
	{
		#region Protected Members

		private VWAccountTransactionMaxDateQuery query;

		/// <summary>
		/// Setting this to false makes Save skip the retry helper and call base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// Save operation.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				// Ignore the condition we are going to retry operation
				RetryOperations = false;

				try
				{					
				    DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// Restored in finally so that a failed save does not leave later Saves
					// bypassing the retry helper.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Used internally by the entity's DynamicQuery mechanism.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return VWAccountTransactionMaxDateMetadata.Meta(); }
		}
		
		override protected string GetCollectionName()
		{
			return "VWAccountTransactionMaxDateCollection";
		}
		
		[BrowsableAttribute(false)]	
		public VWAccountTransactionMaxDateQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWAccountTransactionMaxDateQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public bool Load(VWAccountTransactionMaxDateQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			// Shares the query field with Query and Load, so all three see the same query object.
			if(this.query == null)
			{
				this.query = new VWAccountTransactionMaxDateQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected void InitQuery(VWAccountTransactionMaxDateQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				// The connection is copied only when the query has none, so one the caller set is
				// kept.
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		override protected void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for a query of any other type.
			this.InitQuery((VWAccountTransactionMaxDateQuery)query);
		}
		#endregion
	}
}
