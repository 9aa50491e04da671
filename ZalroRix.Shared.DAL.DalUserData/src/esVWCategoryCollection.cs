/*
 * Abstract base of the VWCategory collection, sharing the entity's metadata. It lazily builds a
 * VWCategoryQuery tied to the collection's load callback and connection. Save runs through
 * DalDBManager.SaveCollectionWithRetry while RetryOperations is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryCollection : esEntityCollection<VWCategory>
	{
		protected esVWCategoryCollection() : base()
		{
			
		}

		protected override IMetadata Meta
		{
			get{ return VWCategoryMetadata.Meta(); }
		}
		
		
		
		protected override string GetCollectionName()
		{
			return "VWCategoryCollection";
		}
		
		
		#region Query Logic
		
		private VWCategoryQuery query;
		
		[System.ComponentModel.Browsable(false)]
		public VWCategoryQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWCategoryQuery();
					this.InitQuery(query);	
				}
				return this.query;
			}
		}
		
		public bool Load(VWCategoryQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		
		public bool RetryOperations = true;
		/// <summary>
		/// A call with RetryOperations true clears the flag and hands the save to
		/// SaveCollectionWithRetry. If that helper calls Save back, the flag is false, so base.Save
		/// runs directly instead of recursing. The finally block restores the flag even when an
		/// exception occurs.
		/// </summary>
		public override void Save()
		{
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
		

		/// <summary>
		/// Same lazy creation as Query, so both return the same query object.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWCategoryQuery();
				this.InitQuery(query);				
			}
			return this.query;
		}

		protected void InitQuery(VWCategoryQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		

		/// <summary>
		/// The cast throws InvalidCastException if the query is not a VWCategoryQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query) 
		{
			this.InitQuery((VWCategoryQuery)query);
		}
		#endregion
		
	}
}
