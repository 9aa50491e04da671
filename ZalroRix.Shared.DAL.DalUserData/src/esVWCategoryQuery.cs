/*
 * Abstract query base for VWCategory, with one property per column. Each property returns a new
 * esQueryItem that binds the column name from VWCategoryMetadata to a system type; these items are
 * used to build query conditions and selections. Meta points at the same metadata as the entity
 * and the collection, so column names match across all three. Each access creates a fresh item
 * rather than returning a shared one.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return VWCategoryMetadata.Meta(); }
		}	

		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.CategoryId, esSystemType.Guid); }
		}

	
		public esQueryItem Type
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.Type, esSystemType.Int16); }
		} 
		
		public esQueryItem SubType
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.SubType, esSystemType.Int16); }
		} 
		
		public esQueryItem MainCategoryId
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.MainCategoryId, esSystemType.Guid); }
		} 
		
		public esQueryItem MainCategory
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.MainCategory, esSystemType.String); }
		} 
		
		public esQueryItem Category
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.Category, esSystemType.String); }
		} 
		
		public esQueryItem Budget
		{
			// Typed as Double for queries, while the entity property Budget is Decimal.
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.Budget, esSystemType.Double); }
		} 
		
		public esQueryItem BudgetPeriode
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.BudgetPeriode, esSystemType.Int32); }
		} 
		
		public esQueryItem BudgetStart
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.BudgetStart, esSystemType.String); }
		} 
		
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, VWCategoryMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		} 
		
	}
}
