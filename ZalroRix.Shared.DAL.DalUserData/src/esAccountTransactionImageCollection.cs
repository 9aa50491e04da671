/*
 * Base collection of AccountTransactionImage entities. It holds one lazily created query, wired to
 * load into the collection, and shares the entity's metadata. Save goes through a retry helper in
 * DalDBManager unless RetryOperations is false.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esAccountTransactionImageCollection : esEntityCollection<AccountTransactionImage>
	{
		protected override string GetCollectionName()
		{
			return "AccountTransactionImageCollection";
		}	

		/// <summary>
		/// When false, Save skips the helper and calls base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		#region Query Logic		
		protected void InitQuery(AccountTransactionImageQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}		

		[BrowsableAttribute( false )]
		public AccountTransactionImageQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new AccountTransactionImageQuery();
					this.InitQuery(query);
				}
				
				return query;
			}
		}

		public bool Load(AccountTransactionImageQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);			
			// Query returns the field just set, so this loads the caller's query.
			return this.Query.Load();
		}

        // 2008.04.15 override of Save() to support retry logic
        public override void Save()
        {
            if (RetryOperations)
            {
                // Cleared while the helper runs, so a Save on this collection during that time
                // goes to base.Save instead of entering the helper again. The finally block
                // restores it even if the helper throws.
                this.RetryOperations = false;

                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this as esEntityCollectionBase);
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
			
		private AccountTransactionImageQuery query;
				
		protected override IMetadata Meta
		{
			get { return AccountTransactionImageMetadata.Meta(); }
		}

		/// <summary>
		/// Same lazy creation as Query; the framework obtains the collection's query here.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new AccountTransactionImageQuery();
				this.InitQuery(query);
			}

			return query;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for any other query type.
			this.InitQuery((AccountTransactionImageQuery)query);
		}		
	}
}
