/*
 * Base class for the VWAccount collection. It supplies the metadata and collection name, owns one
 * lazily created VWAccountQuery, and links each query to this collection before loading. Save
 * either goes through DalDBManager.SaveCollectionWithRetry or straight to the base save, depending
 * on RetryOperations.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWAccountCollection : esEntityCollection<VWAccount>
	{
		#region Protected Members
	
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountMetadata.Meta();
			}
		}

		override protected string GetCollectionName()
		{
			return "VWAccountCollection";
		}
		
		[ System.ComponentModel.Browsable( false ) ]
		public VWAccountQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new VWAccountQuery();
					InitQuery(query);
				}
				return query;
			}
		}

		public bool Load(VWAccountQuery query)
		{
			// Replaces any earlier query; Query then returns this one, so this query is the one
			// that loads.
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		#region Public Methods
		
		public override void Save()
		{
			if (RetryOperations)
			{
				// Cleared during the retry save, so any Save call on this collection in that time
				// goes to base.Save and not back into the manager. The finally block restores it
				// even if the save throws.
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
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

		public bool RetryOperations = true;

		#endregion
		
		#region esDynamicQuery Members
	
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (null == query)
			{
				query = new VWAccountQuery();
				InitQuery(query);
			}
			return query;
		}
		
		protected void InitQuery(VWAccountQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
	
			// A connection already on the query is kept; only a query without one takes the
			// collection's connection.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWAccountQuery)query);
		}
		#endregion
		
        
		#region Private Members
		
		private VWAccountQuery query;
		
		#endregion
	}
}
