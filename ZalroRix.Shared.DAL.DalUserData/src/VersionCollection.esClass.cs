/*
 * Provides the base collection and query types for the Version table. The collection keeps one
 * VersionQuery, which is created on first use by Query or GetDynamicQuery, or replaced by Load.
 * Every one of these paths passes the query through InitQuery, which attaches the load callback
 * and gives the query the collection's connection only when it has none. Save goes through a
 * shared retry helper unless RetryOperations is false.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVersionCollection : esEntityCollection<Version>
	{
		private VersionQuery query;

		/// <summary>
		/// Public and true by default; when a caller sets it false, Save calls base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.VersionMetadata.Meta();
			}
		}	

		protected override string GetCollectionName()
		{
			return "VersionCollection";
		}
		
		#region Query Logic
		protected void InitQuery(VersionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}	
		}
		
		/// <summary>
		/// Called by the base class for a query it hooks up; the cast throws InvalidCastException
		/// if the query is not a VersionQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			InitQuery((VersionQuery)query);
			}
						
		[Browsable(false)]
		public VersionQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VersionQuery();	
					InitQuery(query);
				}
				return this.query;
			}		
		}	
	
		/// <summary>
		/// Loads the current enity collection using an instance of the VersionQuery class.
		/// </summary>
		/// <param name="query">VersionQuery accessed via the Query property.</param>
		/// <returns></returns>
		public bool Load(VersionQuery query)
		{		
			this.query = query;
			
			InitQuery(this.query);
			
			return this.Query.Load();
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new VersionQuery();
				InitQuery(query);
			}
			
			return query;
		}
		#endregion
		
		#region Save Methods

		public override void Save()
		{
			if (RetryOperations)
			{
				// Cleared before the helper runs so that any nested Save on this collection takes
				// the base.Save branch instead of recursing; finally restores it even when the
				// helper throws.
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
		#endregion
	}
	
	[Serializable]
	abstract public class esVersionQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.VersionMetadata.Meta();
			}
		}	
		
		#region QueryItem Members
		
		public esQueryItem VersionId
		{
			get { return new esQueryItem(this, "VersionId", esSystemType.Guid); }
		}
		
		public esQueryItem Version
		{
			get { return new esQueryItem(this, "Version", esSystemType.Int32); }
		} 

		public esQueryItem MigrationDate
		{
			get { return new esQueryItem(this, "MigrationDate", esSystemType.DateTime); }
		} 
		
		#endregion
	}
}
