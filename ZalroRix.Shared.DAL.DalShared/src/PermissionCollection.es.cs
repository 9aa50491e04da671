/*
 * Defines the abstract base for a collection of Permission entities, sharing the entity's
 * metadata. It keeps one lazily created PermissionQuery, which Query, Load, GetDynamicQuery and
 * HookupQuery all wire to this collection's connection and load callback. Save sends the first
 * call through DalDBManager.SaveCollectionWithRetry, guarded by the RetryOperations flag.
 */
using System;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.ComponentModel;

using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esPermissionCollection : esEntityCollection<Permission>
	{
		/// <summary>
		/// While true, Save goes through the retry helper. Save clears it during that call and
		/// restores it in finally, even when the call throws.
		/// </summary>
		public bool RetryOperations = true;

		private PermissionQuery query;

		#region Protected Members
		protected override IMetadata Meta
		{
			get { return PermissionMetadata.Meta(); }
		}	
		
		protected override string GetCollectionName()
		{
			return "PermissionCollection";
		}	

		#endregion
		
		#region Query Logic		
		
		[Browsable(false)]
		public PermissionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PermissionQuery();
					this.InitQuery(query);
				}

				return this.query;				
			}
		}
		
		public bool Load(PermissionQuery query) 
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public override void Save()
		{
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
				    // If the helper calls Save on this collection again, the cleared flag sends
				    // that nested call straight to base.Save.
				    DalDBManager.SaveCollectionWithRetry(this);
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

		/// <summary>
		/// Uses the same lazy creation as Query, so the base class and callers share one query
		/// object.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new PermissionQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
		
		protected void InitQuery(PermissionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection) 
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast expects a PermissionQuery; a query of any other type throws
		/// InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((PermissionQuery)query);
		}
		#endregion
	}
}
