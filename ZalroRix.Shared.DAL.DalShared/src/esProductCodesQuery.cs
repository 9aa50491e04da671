/*
 * Abstract base of ProductCodesQuery. It names the six ProductCodes columns for building dynamic
 * queries and takes its metadata from ProductCodesMetadata. Each column property returns a new
 * esQueryItem bound to this query with the column name and its system type. Expressions such as
 * query.CodeName == codeName in LoadByPrimaryKeyDynamic are built from these items.
 */
using System;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalShared
{
[Serializable]
abstract public class esProductCodesQuery : esDynamicQuery
{
	override protected IMetadata Meta
	{
		get
		{
			return ProductCodesMetadata.Meta();
		}
	}	

	#region Columns

	#region CodeName
	
	public esQueryItem CodeName
	{
		// A new item is built on every read and is tied to this query instance.
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.CodeName, esSystemType.String); }
	}
	
	#endregion
	
		
	#region OnlineShopName
	
	public esQueryItem OnlineShopName
	{
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.OnlineShopName, esSystemType.String); }
	}
	
	#endregion
	
		
	#region CodeId
	
	public esQueryItem CodeId
	{
		// CodeId is typed Int64, and IsOpenLicence and IsRetail are typed Boolean, matching the
		// entity's nullable properties.
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.CodeId, esSystemType.Int64); }
	}
	
	#endregion
	
		
	#region Description
	
	public esQueryItem Description
	{
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.Description, esSystemType.String); }
	}
	
	#endregion
	
		
	#region IsOpenLicence
	
	public esQueryItem IsOpenLicence
	{
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.IsOpenLicence, esSystemType.Boolean); }
	}
	
	#endregion
	
		
	#region IsRetail
	
	public esQueryItem IsRetail
	{
		get { return new esQueryItem(this, ProductCodesMetadata.ColumnNames.IsRetail, esSystemType.Boolean); }
	}
	
	#endregion
	
		
	#endregion
}

}
