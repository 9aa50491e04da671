/*
 * Holds a list of VWCategoryTransactions rows loaded by one cached VWCategoryTransactionsQuery,
 * with the same metadata as the entity and query classes. The Query getter, GetDynamicQuery and
 * HookupQuery all pass queries through InitQuery. InitQuery routes loaded data to OnQueryLoaded
 * and gives the collection's connection to a query that has none. Save goes through
 * DalDBManager.SaveCollectionWithRetry while RetryOperations is true.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryTransactionsCollection : esEntityCollection<VWCategoryTransactions>
	{
		protected esVWCategoryTransactionsCollection()
		{
			
		}
		
		#region Convenience Methods
	
		
		
		#endregion		
		
		override protected IMetadata Meta
		{
			get
			{
				return VWCategoryTransactionsMetadata.Meta();
			}
		}
		
		protected override string GetCollectionName()
		{
			return "VWCategoryTransactionsCollection";
		}
		
		#region Query Logic
		/// <summary>
		/// Builds the same lazily cached object as the Query getter, so the base class and callers
		/// share one query.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWCategoryTransactionsQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(VWCategoryTransactionsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection && ((IEntityCollection)this).Connection != null)
                query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// Any query passed here that is not a VWCategoryTransactionsQuery fails the cast with
		/// InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWCategoryTransactionsQuery)query);
		}
				
		#endregion
		
		#region Properties		
			
		[BrowsableAttribute( false )]
		public VWCategoryTransactionsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWCategoryTransactionsQuery();
					this.InitQuery(this.query);
					
				}
							
				return this.query;
			}
		}

        #region Fluent Query Methods
        #endregion

		public  bool Load(VWCategoryTransactionsQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
			
			return (this.Query.Load());  		
		}
		
		#endregion
	
		#region static Queries

		#endregion

		#region Overrides
		
		public override void Save()  
        {  
            // The flag is cleared during the retry call, so a Save reached from inside it runs
            // base.Save instead of re-entering this path. The finally block restores the flag even
            // when saving throws.
            if(RetryOperations)  
            {  
                RetryOperations = false;  
                try  
                {                      
                    DalDBManager.SaveCollectionWithRetry(this);  
                }  
                finally  
                {                      
                    RetryOperations = true;  
                }  
            }  
            else  
            {                  
                base.Save();  
            }  
        }  
		#endregion 				
		
		/// <summary>
		/// Public switch: set it to false to make Save call base.Save directly.
		/// </summary>
		public bool RetryOperations = true;
		
		private VWCategoryTransactionsQuery query;
	}
}
