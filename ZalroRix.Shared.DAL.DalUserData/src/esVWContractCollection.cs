/*
 * Abstract base for collections of VWContract entities, built on esEntityCollection. It lazily
 * creates one VWContractQuery, which Query, GetDynamicQuery and HookupQuery all route through
 * InitQuery. InitQuery attaches the load callback and gives the query the collection's connection
 * when it has none. Save sends work through DalDBManager.SaveCollectionWithRetry while
 * RetryOperations is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWContractCollection : esEntityCollection<VWContract>
	{
		/// <summary>
		/// Set this property to false to turn off retryable operations for this recordset.
		/// </summary>
		public bool RetryOperations = true;
		
		protected override string GetCollectionName()
		{
			return "VWContractCollection";
		}

		#region Query Logic

		[BrowsableAttribute(false)]
		public VWContractQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VWContractQuery();
					InitQuery(query);
				}
				return query;
			}
		}

		public bool Load(VWContractQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Saves this collection, and all its supporting collections, no matter if the collection is dirty
		/// or not.
		/// </summary>
		public override void Save()
		{
			// RetryOperations is cleared for the duration of the helper call, so if the helper
			// calls Save back, that call takes the base.Save path. The finally block restores the
			// flag to true even when saving throws.
			if (RetryOperations)
			{
				try
				{
					RetryOperations = false;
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

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new VWContractQuery();
				InitQuery(query);
			}
			return query;
		}

		protected void InitQuery(VWContractQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if the framework passes any query type other than
		/// VWContractQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWContractQuery)query);
		}
		#endregion
		
		private VWContractQuery query;
		
		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.VWContractMetadata.Meta();
			}
		}
	}
}
