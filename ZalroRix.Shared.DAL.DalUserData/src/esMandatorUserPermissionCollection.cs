/*
 * An abstract EntitySpaces collection of MandatorUserPermission rows. It uses the same metadata as
 * the entity and one lazily created query bound to the collection's connection. Query, Load and
 * GetDynamicQuery all share that query field. Save sends the collection to
 * DalDBManager.SaveCollectionWithRetry with RetryOperations switched off. If the helper calls Save
 * on this collection again, that call goes straight to base.Save.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esMandatorUserPermissionCollection : esEntityCollection<MandatorUserPermission>
	{
		protected override string GetCollectionName()
		{
			return "MandatorUserPermissionCollection";
		}

		#region IDynamicQuery members
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return MandatorUserPermissionMetadata.Meta(); }
		}
		
		MandatorUserPermissionQuery query;

		[System.ComponentModel.Browsable(false)]
		public MandatorUserPermissionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorUserPermissionQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}
		
		public bool Load(MandatorUserPermissionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		/// <summary>
		/// Public, so callers can set it to false to skip the retry helper.
		/// </summary>
		public bool RetryOperations = true;
		public override void Save()
        {
            if (RetryOperations)
            {
                this.RetryOperations = false;
				try
				{
					// The finally block restores the flag even if this throws, so later saves
					// retry again.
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

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MandatorUserPermissionQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		protected void InitQuery(MandatorUserPermissionQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if EntitySpaces passes any other query type.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((MandatorUserPermissionQuery)query);
		}

		#endregion
	}
}
