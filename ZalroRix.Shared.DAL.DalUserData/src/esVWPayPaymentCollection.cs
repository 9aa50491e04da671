/*
 * Keeps one lazily created query object, handed out by both the Query property and the framework's
 * GetDynamicQuery hook, and wires each adopted query through InitQuery. Save sends the first call
 * to DalDBManager.SaveCollectionWithRetry and uses the base save while that call runs.
 */
#region Using directives

using System;
using System.Data.Common;
using System.ComponentModel;

using EntitySpaces.Interfaces;

using EntitySpaces.Core;


using ZalroRix.Shared.DAL.DalShared;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPayPaymentCollection : esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWPayPayment>
	{
        #region Protected Properties

        protected override IMetadata Meta
        {
            get { return ZalroRix.Shared.DAL.DalUserData.VWPayPaymentMetadata.Meta(); }
        }

        #endregion
        #region Protected Methods

        protected override string GetCollectionName() {return "VWPayPaymentCollection";}
        
        #endregion
        #region Query Logic

		[BrowsableAttribute( false )]
		public VWPayPaymentQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWPayPaymentQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public bool Load(VWPayPaymentQuery query)
		{		
			// Replaces any earlier query, so later Query reads and framework hooks use this one. A
			// null argument throws a NullReferenceException inside InitQuery when the delegate is
			// assigned.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		
		private VWPayPaymentQuery query;
		#endregion

		#region Save Override

		/// <summary>
		/// Commits changes to the database.
		/// </summary>
		public override void Save()
		{
			if(RetryOperations)
			{
				// With the flag cleared first, any Save reached again on this collection during
				// the retry helper goes straight to base.Save. The finally block restores the flag
				// even when saving throws.
				RetryOperations = false; // do it only once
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

		#region GetDynamicQuery
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new VWPayPaymentQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion	
			
		#region HelperMethods
			
        public bool RetryOperations = true;

		protected void InitQuery(VWPayPaymentQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one inherits the
			// collection's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWPayPaymentQuery)query);
		}
		#endregion	

	}
}
