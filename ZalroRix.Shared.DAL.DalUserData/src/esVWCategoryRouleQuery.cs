/*
 * Describes the view's columns for building dynamic queries. Each property names one column and
 * its system type, and Meta supplies the metadata for the base esDynamicQuery. The columns and
 * their types line up with the proxy stub's properties.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryRouleQuery : esDynamicQuery
	{
		/// <summary>
		/// Supplies VWCategoryRouleMetadata.Meta() to the base query, fetched again on every
		/// access.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return VWCategoryRouleMetadata.Meta(); }
		}
		
		
		
		/// <summary>
		/// Each access builds a new esQueryItem bound to this query, carrying the column name and
		/// its esSystemType, so no item is shared between two uses.
		/// </summary>
		public esQueryItem CategoryRouleId
		{
			get { return new esQueryItem(this, "CategoryRouleId", esSystemType.Guid); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
		} 
		
		public esQueryItem CostCenterId
		{
			get { return new esQueryItem(this, "CostCenterId", esSystemType.Guid); }
		} 
		
		public esQueryItem RouleStatus
		{
			get { return new esQueryItem(this, "RouleStatus", esSystemType.Boolean); }
		} 
		
		public esQueryItem RouleIndex
		{
			get { return new esQueryItem(this, "RouleIndex", esSystemType.Int32); }
		} 
		
		public esQueryItem RouleName
		{
			get { return new esQueryItem(this, "RouleName", esSystemType.String); }
		} 
		
		public esQueryItem Amount1
		{
			// Amount1 and Amount2 are Decimal items, matching the nullable decimal amounts of the
			// proxy stub.
			get { return new esQueryItem(this, "Amount1", esSystemType.Decimal); }
		} 
		
		public esQueryItem Amount2
		{
			get { return new esQueryItem(this, "Amount2", esSystemType.Decimal); }
		} 
		
		public esQueryItem PositiveAmount
		{
			get { return new esQueryItem(this, "PositiveAmount", esSystemType.Boolean); }
		} 
		
		public esQueryItem BookingText
		{
			get { return new esQueryItem(this, "BookingText", esSystemType.String); }
		} 
		
		public esQueryItem UseAnd
		{
			get { return new esQueryItem(this, "UseAnd", esSystemType.Boolean); }
		} 
		
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		} 
		
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.String); }
		} 
		
		/// <summary>
		/// AccountType is Int32 and Type below is Int16, the same widths as the proxy stub's
		/// nullable properties for these columns.
		/// </summary>
		public esQueryItem AccountType
		{
			get { return new esQueryItem(this, "AccountType", esSystemType.Int32); }
		} 
		
		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		} 
		
		public esQueryItem MainName
		{
			get { return new esQueryItem(this, "MainName", esSystemType.String); }
		} 
		
		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int16); }
		} 
		
		public esQueryItem CostCenterName
		{
			get { return new esQueryItem(this, "CostCenterName", esSystemType.String); }
		} 
		
		public esQueryItem MandatorId
		{
			// MandatorId is Int32 like AccountType, matching the proxy stub's Nullable<Int32>.
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		} 
		
	}
}
