/*
 * An abstract dynamic query over the MandatorUserPermission metadata. It exposes the three Int32
 * key columns as query items for building conditions, such as the key match in
 * esMandatorUserPermission.LoadByPrimaryKeyDynamic.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esMandatorUserPermissionQuery : esDynamicQuery
	{
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return MandatorUserPermissionMetadata.Meta(); }
		}

		#region Explicit Query Operators

		/// <summary>
		/// Each read creates a new esQueryItem bound to this query, and the name string must match
		/// the metadata column name.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem MandatorId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "MandatorId", esSystemType.Int32); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem UserId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UserId", esSystemType.Int32); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem PermissionEnum
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PermissionEnum", esSystemType.Int32); }
		}

		#endregion
	}
}
