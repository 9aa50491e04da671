/*
 * Abstract base for a PlannedTransaction collection that loads through the same cached query
 * pattern as the entity. GetDynamicQuery and HookupQuery give the framework that same query, wired
 * to OnQueryLoaded and the collection's connection. Save goes through
 * DalDBManager.SaveCollectionWithRetry, and RetryOperations decides whether the call goes there or
 * to base.Save.
 */
using System;

using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPlannedTransactionCollection : esEntityCollection<PlannedTransaction>
	{
        public bool RetryOperations = true;		

		#region Query Logic
		
		private PlannedTransactionQuery query;
		
		override protected IMetadata Meta
		{
			get { return PlannedTransactionMetadata.Meta(); }
		}			

		override protected string GetCollectionName()
		{
			return "PlannedTransactionCollection";
		}			
				
		[BrowsableAttribute(false)]		
		public PlannedTransactionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PlannedTransactionQuery();
					this.InitQuery(query);
				}
	
				return this.query;
			}
		}
		
		public bool Load(PlannedTransactionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
        public override void Save()
        {
            // The flag is cleared during the retry call, so a nested Save from inside the helper
            // goes to base.Save instead of back into the helper. The finally block restores the
            // flag even if saving throws. Setting RetryOperations false beforehand sends every
            // Save straight to base.Save.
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

        /// <summary>
        /// Shares the cached query with Query, so conditions set through either are the ones the
        /// framework runs.
        /// </summary>
        override protected EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new PlannedTransactionQuery();
                this.InitQuery(query);
            }

            return this.query;
        }
		
		protected void InitQuery(PlannedTransactionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}	
					
		/// <summary>
		/// Any query that is not a PlannedTransactionQuery makes this cast throw
		/// InvalidCastException.
		/// </summary>
		override protected void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((PlannedTransactionQuery)query);
		}
		#endregion
				
	}
}
