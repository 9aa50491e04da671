/*
 * Exposes each AccountTransactionImage column as a typed esQueryItem for building filters such as
 * query.AccountTransactionImageId == id. Each read creates a new item bound to this query,
 * carrying the column name from AccountTransactionImageMetadata and its system type. Meta points
 * the query at the same shared metadata.
 */
using System;
using System.Data.SqlTypes;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esAccountTransactionImageQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return AccountTransactionImageMetadata.Meta(); }
		}	
		
		public esQueryItem AccountTransactionImageId
		{
			get { return new esQueryItem(this, AccountTransactionImageMetadata.ColumnNames.AccountTransactionImageId, esSystemType.Guid); }
		} 
		
		public esQueryItem AccountTransactionId
		{
			get { return new esQueryItem(this, AccountTransactionImageMetadata.ColumnNames.AccountTransactionId, esSystemType.Guid); }
		} 
		
		public esQueryItem Filename
		{
			get { return new esQueryItem(this, AccountTransactionImageMetadata.ColumnNames.Filename, esSystemType.String); }
		} 
		
		public esQueryItem Filetype
		{
			get { return new esQueryItem(this, AccountTransactionImageMetadata.ColumnNames.Filetype, esSystemType.String); }
		} 
		
		public esQueryItem SlipImage
		{
			// Typed ByteArray, matching the entity's byte[] property.
			get { return new esQueryItem(this, AccountTransactionImageMetadata.ColumnNames.SlipImage, esSystemType.ByteArray); }
		} 		
		
	}

}
