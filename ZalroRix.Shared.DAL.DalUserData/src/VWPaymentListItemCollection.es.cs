/*
 * Keeps one lazily created query for a collection of VWPaymentListItem rows and routes Save
 * through a retry helper. Query, GetDynamicQuery, Load and HookupQuery all pass the query through
 * InitQuery, which points its load callback at OnQueryLoaded and gives it the collection's
 * connection unless it already has one. Save uses RetryOperations as a guard: while the flag is
 * true, Save clears it and calls DalDBManager.SaveCollectionWithRetry, and any Save made while it
 * is false goes straight to base.Save.
 */
using System;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPaymentListItemCollection : esEntityCollection<VWPaymentListItem>
	{
		private VWPaymentListItemQuery query;

	    protected override IMetadata Meta
	    {
            get { return VWPaymentListItemMetadata.Meta(); }
        }

		protected override string GetCollectionName()
		{
			return "VWPaymentListItemCollection";
		}

		#region Dynamic Query Support

	    [System.ComponentModel.Browsable(false)]
		public VWPaymentListItemQuery Query
		{
			get
			{
			    if (null == query)
			    {
			        query = new VWPaymentListItemQuery();
			        this.InitQuery(query);
			    }
			    return query;
			}
		}

		public bool Load(VWPaymentListItemQuery query)
		{
		    // Replaces any query built earlier, and re-initializes the passed query so its results
		    // load into this collection.
		    this.query = query;
		    this.InitQuery(this.query);
		    return this.Query.Load();
		}
		
		/// <summary>
        /// Set whether or not to retry the collection Save.
        /// By default this value is set to true.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            if (this.RetryOperations)
            {
                // Cleared before the helper runs, so a Save reached while the flag is false calls
                // base.Save instead of starting another retry round.
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so an exception from the helper does not leave retries
                    // switched off for later saves.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
		
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (null == query)
			{
				query = new VWPaymentListItemQuery();
			    this.InitQuery(query);
			}
			return query;
		}
		protected void InitQuery(VWPaymentListItemQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
            // A connection already set on the query is kept; only a query without one gets the
            // collection's.
            if (!query.es2.HasConnection)
                query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
		    this.InitQuery((VWPaymentListItemQuery)query);
		}
		#endregion
	}
}
