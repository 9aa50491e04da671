/*
 * Defines the column items used to build filters and selections over Mandator columns, with
 * metadata from MandatorMetadata. Each property returns an esQueryItem bound to this query with
 * its column name and system type. LoadByPrimaryKeyDynamic uses one in the expression
 * query.MandatorId == mandatorId.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;

	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	[Serializable]
	public abstract class esMandatorQuery : esDynamicQuery
	{
		#region Protected Abstract Properties
		
		protected override IMetadata Meta
		{
			get
			{
				return MandatorMetadata.Meta();
			}
		}	
		#endregion

		#region Esoteric

		/// <summary>
		/// A new item is created on every access, so no item is shared between expressions; the
		/// name must match a column in MandatorMetadata.
		/// </summary>
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		}
		
		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		}
		
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.Int32); }
		}
		
		public esQueryItem Password
		{
			get { return new esQueryItem(this, "Password", esSystemType.String); }
		}
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		}
		
		public esQueryItem Address1
		{
			get { return new esQueryItem(this, "Address1", esSystemType.String); }
		}
		
		public esQueryItem Address2
		{
			get { return new esQueryItem(this, "Address2", esSystemType.String); }
		}
		
		public esQueryItem Address3
		{
			get { return new esQueryItem(this, "Address3", esSystemType.String); }
		}
		
		public esQueryItem Address4
		{
			get { return new esQueryItem(this, "Address4", esSystemType.String); }
		}
		
		public esQueryItem DBType
		{
			get { return new esQueryItem(this, "DBType", esSystemType.Int32); }
		}
		
		public esQueryItem DBConnectionString
		{
			get { return new esQueryItem(this, "DBConnectionString", esSystemType.String); }
		}
		
		public esQueryItem FIBUType
		{
			get { return new esQueryItem(this, "FIBUType", esSystemType.Int32); }
		}
		
		public esQueryItem CMMandator
		{
			get { return new esQueryItem(this, "CMMandator", esSystemType.Int32); }
		}
		
		public esQueryItem CMPassword
		{
			get { return new esQueryItem(this, "CMPassword", esSystemType.String); }
		}
		
		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int32); }
		}
		
		public esQueryItem Id
		{
			get { return new esQueryItem(this, "Id", esSystemType.String); }
		}
		
		#endregion
		
	}
}
