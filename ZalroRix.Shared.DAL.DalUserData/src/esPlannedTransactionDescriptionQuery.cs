/*
 * Base query type for the table. Each column property returns a new esQueryItem tagged with the
 * column name and its system type. Callers combine these items into conditions, such as the key
 * equality in LoadByPrimaryKeyDynamic. Metadata comes from the same Meta() source that the entity
 * and collection use.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	/// <summary>
	/// Encapsulates the 'PlannedTransactionDescription' table
	/// </summary>
	
	[Serializable]
	public abstract class esPlannedTransactionDescriptionQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get { return PlannedTransactionDescriptionMetadata.Meta(); }
		}
		

		
		/// <summary>
		/// A fresh item is built on every read; the Guid system type matches the key property's
		/// type on the entity.
		/// </summary>
		public esQueryItem PlannedTransactionDescriptionId
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionDescriptionId, esSystemType.Guid); }
		} 
		
		public esQueryItem PlannedTransactionId
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId, esSystemType.Guid); }
		} 
		
		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.CategoryId, esSystemType.Guid); }
		} 
		
		public esQueryItem CostCenterId
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.CostCenterId, esSystemType.Guid); }
		} 
		
		public esQueryItem Index
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.Index, esSystemType.Int32); }
		} 
		
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.Flag, esSystemType.Int32); }
		} 
		
		public esQueryItem Comment
		{
			// Comment is typed String and Amount Decimal, matching the entity properties they
			// filter.
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.Comment, esSystemType.String); }
		} 
		
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, PlannedTransactionDescriptionMetadata.ColumnNames.Amount, esSystemType.Decimal); }
		} 
		
	}

}
