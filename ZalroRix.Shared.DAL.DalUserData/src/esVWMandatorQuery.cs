/*
 * Defines the abstract base for VWMandator queries, with metadata from VWMandatorMetadata. Each
 * column is exposed as a query item that names the column and its EntitySpaces system type.
 */
using System; 
using System.Data.Common; 
using System.Data.SqlTypes; 
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery; 

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWMandatorQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return VWMandatorMetadata.Meta();
			}
		}	

		#region QueryItems

		/// <summary>
		/// Each access builds a new esQueryItem bound to this query, so items from different
		/// accesses are separate objects. The type passed here, Int32 or String, matches the type
		/// of the entity property.
		/// </summary>
		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, "MandatorId", esSystemType.Int32);
			}
		} 
		
		public esQueryItem Name
		{
			get
			{
				return new esQueryItem(this, "Name", esSystemType.String);
			}
		} 
		
		public esQueryItem Number
		{
			get
			{
				return new esQueryItem(this, "Number", esSystemType.Int32);
			}
		} 
		
		public esQueryItem Description
		{
			get
			{
				return new esQueryItem(this, "Description", esSystemType.String);
			}
		} 
		
		public esQueryItem DBType
		{
			get
			{
				return new esQueryItem(this, "DBType", esSystemType.Int32);
			}
		} 
		
		public esQueryItem DBConnectionString
		{
			get
			{
				return new esQueryItem(this, "DBConnectionString", esSystemType.String);
			}
		} 
		
		public esQueryItem AnzUser
		{
			get
			{
				return new esQueryItem(this, "AnzUser", esSystemType.Int32);
			}
		} 
		
		public esQueryItem AnzContract
		{
			get
			{
				return new esQueryItem(this, "AnzContract", esSystemType.Int32);
			}
		} 
		
		#endregion
		
	}
}
