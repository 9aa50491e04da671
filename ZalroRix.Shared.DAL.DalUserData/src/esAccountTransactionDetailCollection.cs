/*
 * Provides the base collection of account transaction detail rows: metadata, the collection name,
 * a lazily built query wired to the collection's connection, and a Save override. While
 * RetryOperations is true, Save hands the collection to DalDBManager.SaveCollectionWithRetry;
 * otherwise it uses the base save.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esAccountTransactionDetailCollection : esEntityCollection<AccountTransactionDetail>
	{
		protected esAccountTransactionDetailCollection()
		{

		}	
		
		#region IEsEntity Members

		override protected IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.AccountTransactionDetailMetadata.Meta();
			}
		}

		override protected string GetCollectionName()
		{
			// This fixed name is what the collection reports as its collection name.
			return "AccountTransactionDetailCollection";
		}
		#endregion

		[BrowsableAttribute( false )]
		public AccountTransactionDetailQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new AccountTransactionDetailQuery();					
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public bool Load(AccountTransactionDetailQuery query)
		{			
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

		public override void Save()
		{
            if (this.RetryOperations)
            {
                // While the helper runs the flag is false, so any Save call on this collection in
                // that time goes straight to base.Save instead of re-entering the helper. The
                // finally block restores the flag even if the save throws.
                this.RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
			// Shares the one cached query with the Query property, so conditions set through
			// either are the same.
			if (null == query)
			{
				query = new AccountTransactionDetailQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		#region QUERY LOGIC
		protected void InitQuery(AccountTransactionDetailQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already on the query is kept. Otherwise it takes the collection's
			// connection.
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		#endregion
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for a query of any other type.
			this.InitQuery((AccountTransactionDetailQuery)query);
		}
		
		private AccountTransactionDetailQuery query;
		/// <summary>
		/// A public field defaulting to true, so retries apply unless a caller turns them off
		/// before Save.
		/// </summary>
		public bool RetryOperations = true;
	}
}
