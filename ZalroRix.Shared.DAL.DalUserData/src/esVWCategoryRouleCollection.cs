/*
 * Loads and saves a set of VWCategoryRoule entities through one lazily built query that is wired
 * to the collection's load callback and connection. Save hands the collection to a shared retry
 * helper, guarded by a flag.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryRouleCollection : esEntityCollection<VWCategoryRoule>
	{
		private VWCategoryRouleQuery query;
		
		protected override IMetadata Meta
		{
			get
			{
				return VWCategoryRouleMetadata.Meta();
			}
		}
		
		protected override string GetCollectionName()
		{
			return "VWCategoryRouleCollection";
		}		
		
		#region Query Logic	
		[System.ComponentModel.Browsable(false)]
		public VWCategoryRouleQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWCategoryRouleQuery();
					this.InitQuery(query);						
				}
				
				return this.query;
			}
		}
		
		public bool Load(VWCategoryRouleQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		public bool RetryOperations = true;
		
		/// <summary>
		/// While the helper runs, RetryOperations is false, so any Save call on this collection
		/// during that time goes straight to base.Save instead of back to the helper; the finally
		/// block restores the flag even if the helper throws.
		/// </summary>
		public override void Save()
		{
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
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWCategoryRouleQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected void InitQuery(VWCategoryRouleQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for a query of any other type.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWCategoryRouleQuery)query);
		}	
	}
}
