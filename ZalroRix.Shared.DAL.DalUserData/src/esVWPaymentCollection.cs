/*
 * Holds a loaded set of VWPayment entities and owns the VWPaymentQuery that fills it. Query and
 * GetDynamicQuery both create that query lazily, and every query the collection uses passes
 * through InitQuery, which attaches OnQueryLoaded and the collection's connection. Save goes
 * through DalDBManager.SaveCollectionWithRetry while RetryOperations is true.
 */
using System;
using System.Data.Common;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPaymentCollection : esEntityCollection<VWPayment>
	{
		private VWPaymentQuery query;

		protected override IMetadata Meta
		{
			get
			{
				return VWPaymentMetadata.Meta();
			}
		}

		protected override string GetCollectionName()
		{
			return "VWPaymentCollection";
		}

		#region Query Logic
		[System.ComponentModel.Browsable(false)]
		public VWPaymentQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWPaymentQuery();
					this.InitQuery(query);
				}
				return this.query;
			}

		}
		

        /// <summary>
		/// Loads the VWPaymentCollection using the given query.
		/// </summary>
        /// <returns>bool</returns>
		public bool Load(VWPaymentQuery query)
		{
			// Replaces any earlier query; a null argument fails inside InitQuery when it
			// dereferences the query.
			this.query = query;
			
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
        
		#region Save
		public override void Save()
		{
			if (RetryOperations)
			{
				// The flag is cleared for the length of the call, so any Save on this collection
				// made meanwhile takes base.Save instead of re-entering the retry path; finally
				// restores it even if the save throws.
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
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWPaymentQuery();
				InitQuery(query);
			}
			return this.query;
		}

		/// <summary>
		/// Initializes the input query.
		/// </summary>
		/// <param name="query"></param>
		protected void InitQuery(VWPaymentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one takes the
			// collection's.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// Used internally: hooks up the query.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
            // A query of any other type throws InvalidCastException here.
            InitQuery((VWPaymentQuery)query);
		}

	    public bool RetryOperations = true;
	}
}
