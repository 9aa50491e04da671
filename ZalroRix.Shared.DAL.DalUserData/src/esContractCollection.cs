/*
 * Collection of Contract entities that loads through a ContractQuery and saves with retry
 * handling. InitQuery connects each query to the collection's load callback, and gives it the
 * collection's connection if the query has none. Save hands the first call to a shared retry
 * helper, and any nested call goes to the base save.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

#endregion

using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esContractCollection : esEntityCollection<Contract>
	{
		protected esContractCollection()
		{

        }

		private ContractQuery query;

		protected override IMetadata Meta
		{
			get { return ContractMetadata.Meta(); }
		}
		
		/// <summary>
		/// Gets the name of the implementing Entity collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "ContractCollection";
		}	
		
		#region Query Logic
		protected void InitQuery(ContractQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		#endregion
		
		[BrowsableAttribute( false )]
		public ContractQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ContractQuery();
					this.InitQuery(query);
				}
			
				return this.query;
			}
		}
		
	    /// <summary>
		/// Loads the ContractCollection object. 
		/// </summary>
		/// <param name="query">A ContractQuery instance</param>
		/// <returns>bool. True if succeeds, false not.</returns>
		public bool Load(ContractQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			
			
			return Query.Load();
		}	   

		/// <summary>
		/// Chooses the path Save takes; Save clears it while the retry helper runs and restores it
		/// afterwards.
		/// </summary>
		public bool RetryOperations = true;

        public override void Save()
        {
            if (this.RetryOperations)
            {
                // Clearing the flag first means that if SaveCollectionWithRetry calls Save on this
                // collection again, that call goes to base.Save and does not recurse.
                this.RetryOperations = false;

                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so a thrown exception does not leave later saves on the
                    // base path.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
		
		#region Dynamic Query Hookup
		/// <summary>
		/// Creates and initializes the query lazily, as the Query property does, so both return the
		/// same instance.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
            if (this.query == null)
            {
                this.query = new ContractQuery();
                InitQuery(this.query);
            }			
			
			return this.query;
		}	
		#endregion
		
		/// <summary>
		/// The cast throws InvalidCastException if the query passed in is not a ContractQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((ContractQuery)query);
		}
	}
}
