/*
 * Base collection for Account rows that loads through an AccountQuery and routes saves through a
 * retrying save helper. The query is created lazily by Query or GetDynamicQuery, or supplied to
 * Load, and each path passes it through InitQuery, which hooks the load callback and supplies the
 * collection's connection when the query has none.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esAccountCollection : esEntityCollection<Account>
	{
        private AccountQuery query;

        /// <summary>
        /// Save clears this flag before calling the retry helper and restores it in finally, so a
        /// Save reached again from inside the helper goes to base.Save instead; setting it false
        /// skips the helper.
        /// </summary>
        public bool RetryOperations = true;
        protected esAccountCollection()
        {

        }
		#region Overrides

        protected override IMetadata Meta
        {
            get
            {
                return AccountMetadata.Meta();
            }
        }

        protected override string GetCollectionName()
        {
            return "AccountCollection";
        }
		#endregion
		
        #region Query Logic
        [Browsable(false)]
		public AccountQuery Query
		{
			get
			{
                if (this.query == null)
				{
					this.query = new AccountQuery();
                    this.InitQuery(query);
				}
			
				return this.query;
			}
		}
		
		public bool Load(AccountQuery query)
		{
			this.query = query;
			
            this.InitQuery(this.query);
			
			return this.Query.Load();
		}

        public override void Save()
        {
            if (this.RetryOperations)
            {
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
			if (this.query == null)
			{
				this.query = new AccountQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}	
		
		protected void InitQuery(AccountQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

            // A connection the query already carries is kept; only a query without one takes the
            // collection's.
            if (!query.es2.HasConnection)
            {
                query.es2.Connection = ((IEntityCollection)this).Connection;
            }
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((AccountQuery)query);
		}
		#endregion
	}
}
