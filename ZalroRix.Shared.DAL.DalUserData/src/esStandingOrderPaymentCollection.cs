/*
 * Abstract base for StandingOrderPaymentCollection. It supplies the shared metadata, a lazily
 * created query wired to the collection's load callback and connection, and a Save that goes
 * through DalDBManager.SaveCollectionWithRetry.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esStandingOrderPaymentCollection : esEntityCollection<StandingOrderPayment>
	{
		#region IMetadata Members

		protected override IMetadata Meta
		{
			get
			{
				return StandingOrderPaymentMetadata.Meta();
			}
		}
		#endregion

		protected override string GetCollectionName()
		{
			return "StandingOrderPaymentCollection";
		}

		#region Query Logic
		private StandingOrderPaymentQuery query;

		[System.ComponentModel.Browsable(false)]
		public StandingOrderPaymentQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new StandingOrderPaymentQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public bool Load(StandingOrderPaymentQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

        #region RetryOperations
        public bool RetryOperations = true;
        #endregion

        #region public methods
        #region Save
        public override void Save()
        {
            // Same re-entry guard as the entity's Save: the flag is off while the retry helper
            // runs, so a Save on this collection made meanwhile goes to base.Save, and finally
            // turns the flag back on even after an exception.
            if (RetryOperations)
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
        #endregion

        /// <summary>
        /// Lets the framework get the same query object that Query exposes, creating it on first
        /// use.
        /// </summary>
        protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new StandingOrderPaymentQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		protected void InitQuery(StandingOrderPaymentQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;		
			if(!query.es2.HasConnection)
				query.es2.Connection = this.es.Connection;
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for any query that is not a
			// StandingOrderPaymentQuery.
			InitQuery((StandingOrderPaymentQuery)query);
		}
		
		#endregion

	}
}
