/*
 * Abstract EntitySpaces collection of VWArchiv entities. It creates a VWArchivQuery when first
 * needed, or takes one passed in, and hooks each query to the collection's load callback and
 * connection. Save either calls DalDBManager.SaveCollectionWithRetry or calls the base save,
 * depending on RetryOperations.
 */
using System;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWArchivCollection : esEntityCollection<VWArchiv>
	{
		private VWArchivQuery _query;

		protected override IMetadata Meta
		{
			get { return VWArchivMetadata.Meta(); }
		}
		
		protected override string GetCollectionName()
		{
			return "VWArchivCollection";
		}
		
		#region Query Logic
		
		[System.ComponentModel.Browsable(false)]
		public VWArchivQuery Query
		{
			get
			{
				// The Query getter and GetDynamicQuery use the same lazy creation, so whichever
				// runs first builds the single query that both then return.
				if (_query == null)
				{
					_query = new VWArchivQuery();
					InitQuery(_query);
				}
				
				return _query; 
			}
		}	
		
		public bool Load(VWArchivQuery query)
		{
			// This replaces any earlier query. InitQuery then binds the load callback and, only if
			// the query has no connection yet, this collection's connection.
			_query = query;
			
			InitQuery(_query);
			
			return this.Query.Load();
		}

		/// <summary>
		/// Saves the collection.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				// RetryOperations is cleared while the retry call runs, so any Save made on this
				// collection during that call takes the base.Save branch. The finally block resets
				// it to true even when the call throws.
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

		/// <summary>
		/// Provides access to the query that executes the Load 
		/// </summary>
		/// <returns></returns>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (_query == null)
			{
				_query = new VWArchivQuery();
				InitQuery(_query);
			}
			return _query;
		}
		
		protected void InitQuery(VWArchivQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept. Only a query without one gets the
			// collection's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}	
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWArchivQuery)query);
		}
		#endregion
		
		public bool RetryOperations = true;
		
	}
}
