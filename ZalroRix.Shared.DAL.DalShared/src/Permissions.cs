/*
 * Wraps the permission table as a Permission entity, a PermissionCollection and a PermissionQuery.
 * CreatePositivePermissionList loads rows whose Type is 1 and turns each into a granted
 * PermissionItem in a caller-supplied array. EnumComponentPermission maps the nullable integer
 * column to the ComponentPermission enum and back, with null standing for undefined. Saving,
 * loading and deleting go through DalDBManager retries and the static helpers that report into
 * UserContext.Instance.LastErrorMessage.
 */
using System;
using System.Linq;
using EntitySpaces.Core;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract, XmlType("Permission")]
	public class Permission : esPermission
	{
		/// <summary>
		/// Replaces the caller's array only when the query loads. Otherwise the reference passed in
		/// is left unchanged.
		/// </summary>
		public static void CreatePositivePermissionList(ref Array array)
		{
			PermissionCollection permissionCollection = new PermissionCollection(ZalroRix.Shared.Core.KindOfDB.Advert);
			permissionCollection.Query.Where(permissionCollection.Query.Type == 1);
			// Filters on Type equal to 1 using the read-only Advert connection set up above.
			if (permissionCollection.Query.Load())
			{
				// The array is sized exactly to the loaded count, so slot i matches the i-th
				// entity in enumeration order.
				array = Array.CreateInstance(typeof(PermissionItem), permissionCollection.Count);
				int i = 0;
				foreach (Permission p in permissionCollection)
				{
					// The column value goes through GetSafeInt and then becomes a decimal string
					// that Enum.Parse reads. A numeric string parses even if the enum has no
					// member for that value. For example, 7 becomes (ComponentPermission)7.
					var permission = (ComponentPermission)Enum.Parse(typeof(ComponentPermission), Utilities.GetSafeInt(p.ComponentPermission).ToString());
					array.SetValue(new PermissionItem(permission, true), i);
					i++;
				}
			}
		}

		/// <summary>
		/// Null in the column reads as ComponentPermission.undefined, and writing undefined stores
		/// null. This makes the two representations round-trip.
		/// </summary>
		public ComponentPermission EnumComponentPermission
		{
			get
			{
				if (this.ComponentPermission == null)
				{
					return ZalroRix.Shared.Core.ComponentPermission.undefined;
				}
				return (ComponentPermission)this.ComponentPermission.Value;
			}
			set
			{
				if (value == ZalroRix.Shared.Core.ComponentPermission.undefined)
				{
					this.ComponentPermission = null;
				}
				else
				{
					// Any other enum value is stored as its integer value.
					this.ComponentPermission = (int)value;
				}
			}
		}

		#region Public variables

		public bool RetryOperations = true;

		#endregion

		#region Constructors

		public Permission() : base() {}

		public Permission(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public Permission(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
  
		#region Collection Initializers and AddNew	
		public virtual void AddNew()
		{							
		}
		#endregion
    
		#region Protected attributes		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		#endregion
		
		public override esEntity CreateInstance()
		{
			return new Permission();
		}
		#region Save & Delete Methods
		/// <summary>
		/// Clears the flag before the retry helper runs so a nested Save goes to base.Save. Finally
		/// restores it even when saving throws.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations == true)
			{
				this.RetryOperations = false;

				try
				{					
					DalDBManager.SaveEntityWithRetry(this);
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
		/// Returns null both for a missing row and after a logged exception. LastErrorMessage,
		/// cleared first, tells these apart.
		/// </summary>
		public static Permission Load(int permissionID, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			Permission entity = new Permission(ZalroRix.Shared.Core.KindOfDB.Advert, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(permissionID))
				{
					return entity;
				}
				return null;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Deletes the loaded row through the retry-aware Save and returns true. A missing key
		/// gives false with Strings.String1, and exceptions give false with their message.
		/// </summary>
		public static bool Delete(int permissionID)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			Permission entity = new Permission(ZalroRix.Shared.Core.KindOfDB.Advert, DbOpenMode.ReadWrite);
			try
			{
				if (entity.LoadByPrimaryKey(permissionID))
				{
					entity.MarkAsDeleted();
					entity.Save();
					return true;
				}
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				ZalroRix.Shared.Core.Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Deletes by key without loading. AcceptChanges lets MarkAsDeleted treat the new entity as
		/// an existing row, and exceptions are not caught.
		/// </summary>
		public static void DeleteOptimistic(int permissionID)
		{
			Permission entity = new Permission();
			entity.PermissionID = permissionID;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save();
		}
		
		/// <summary>
		/// Passes the access type to the base Save overload, bypassing the retry-wrapped Save().
		/// </summary>
		public static void DeleteOptimistic(int permissionID, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
			Permission entity = new Permission();
			entity.PermissionID = permissionID;
					
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			
			entity.Save(sqlAccessType);
		}
		#endregion
		
		#region Custom Class methods and properties
		public static implicit operator PermissionProxyStub(Permission entity)
		{
			return new PermissionProxyStub(entity);
		}		
		#endregion

	}


	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract, XmlType("PermissionCollection")]
	public class PermissionCollection : esPermissionCollection, IEnumerable<Permission>
	{
		#region Constructors

		public PermissionCollection() : base() {}

		public PermissionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public PermissionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB,  DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion

		#region LoadAll
		
		public override bool LoadAll()
		{			
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region IEnumerable<> Members

		/// <summary>
		/// Count is fixed before iterating, so entities added during enumeration are skipped.
		/// </summary>
		IEnumerator<Permission> IEnumerable<Permission>.GetEnumerator()
		{
			int length = this.Count;
			
			for(int i = 0; i < length; i++)
			{
				yield return this[i];
			}
		}

		#endregion


		#region LINQ extension methods		
		public Permission FindByPrimaryKey(int permissionID)
		{
			return this.SingleOrDefault(e => e.PermissionID == permissionID);
		}
		
		#endregion

		#region Custom Class methods and properties
		public static implicit operator PermissionCollectionProxyStub(PermissionCollection coll)
		{
            return new PermissionCollectionProxyStub(coll);
		}

		[DataContract, KnownType(typeof(Permission))]
		public class PermissionCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<PermissionCollection>
		{
			public static implicit operator PermissionCollection(PermissionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator PermissionCollectionWCFPacket(PermissionCollection collection)
			{
				return new PermissionCollectionWCFPacket(){ Collection = collection };
			}
		}
		#endregion
		
		
	}



	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class PermissionQuery : esPermissionQuery
	{
		public PermissionQuery() : base() {}	

		public PermissionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public PermissionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public PermissionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		#region LoadAll

		/// <summary>
		/// The base Load is passed as a delegate to DalDBManager.LoadWithRetry, which returns the
		/// result.
		/// </summary>
		override public bool Load()
		{			
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		#region Private Methods
		protected override string GetQueryName()
		{
			return "PermissionQuery";
		}
		
		#endregion
				
		#region Operators
		
		public static explicit operator string(PermissionQuery query)
		{
			return (string)esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		public static explicit operator PermissionQuery(string query)
		{
			return (PermissionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PermissionQuery));
		}
		#endregion
	}
}
