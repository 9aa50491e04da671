/*
 * Declares the queryable columns of Permission for dynamic queries, each with its column name and
 * system type, over PermissionMetadata. Each property returns a new esQueryItem bound to this
 * query on every access.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esPermissionQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{ 
			get { return PermissionMetadata.Meta(); }
		}	

		#region Columns Collection

		public esQueryItem PermissionID
		{
			get { return new esQueryItem(this, "PermissionID", esSystemType.Int32); }
		}		

		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		}		

		public esQueryItem ComponentPermission
		{
			get { return new esQueryItem(this, "ComponentPermission", esSystemType.Int32); }
		}		

		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int32); }
		}		
		#endregion

	}
}
