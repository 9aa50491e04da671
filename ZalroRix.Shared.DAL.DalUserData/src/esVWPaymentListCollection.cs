#region Using directives

using System;
using System.ComponentModel;
using ZalroRix.Shared.DAL.DalShared;

using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract base for a collection of payment list rows loaded through VWPaymentListQuery.
	/// </summary>
	[Serializable]
	abstract public class esVWPaymentListCollection : esEntityCollection<VWPaymentList>
	{
		/// <summary>
		/// If set to true, Save passes the collection to the shared
		/// retrying save helper instead of saving it directly.
		/// </summary>
		public bool RetryOperations = true;

		//------------------------------------------------------------------------
		protected override IMetadata Meta
		{
			get
			{
				return VWPaymentListMetadata.Meta();
			}
		}

		//------------------------------------------------------------------------
		protected override string GetCollectionName()
		{
			return "VWPaymentListCollection";
		}

		VWPaymentListQuery query;

		//------------------------------------------------------------------------
		[System.ComponentModel.Browsable(false)]
		public VWPaymentListQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWPaymentListQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Used after a Load() to gain access to the underlying query
		/// object that was used.
		/// </summary>
		/// <param name="query">The VWPaymentListQuery object to load.</param>
		/// <returns>true if the load was successful, false if no records were found.</returns>
		public bool Load(VWPaymentListQuery query)
		{
			this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
		}


		//------------------------------------------------------------------------
		/// <summary>
		/// Saves the collection with support for the RetryOperations property.
		/// </summary>		
		public override void Save()
		{
			// The flag is cleared before calling the retry helper so that a Save made back on this
			// collection from inside the helper takes the base path instead of recursing, and it
			// is restored in finally even when the save throws.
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
				base.Save();
		}

		//------------------------------------------------------------------------
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			// Same lazy creation as Query, so the framework and callers share one query object.
			if (this.query == null)
			{
				this.query = new VWPaymentListQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		//------------------------------------------------------------------------
		protected void InitQuery(VWPaymentListQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(base.OnQueryLoaded);
			// A connection already set on the query takes precedence over the collection's.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		//------------------------------------------------------------------------
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws if the framework hands over a query of another type.
			this.InitQuery((VWPaymentListQuery)query);
		}
	}
}
