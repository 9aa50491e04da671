/*
 * Exposes each column of the VWCategoryTransactions metadata as a query item tied to this query.
 * Each property pairs the entity's property name with the system type of the matching typed entity
 * property. A new esQueryItem is created on every access, so the items keep no state of their own
 * here. The column definitions come from the same VWCategoryTransactionsMetadata that the entity
 * and collection use.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWCategoryTransactionsQuery : esDynamicQuery
	{
		protected esVWCategoryTransactionsQuery()
		{
		}
		
		override protected IMetadata Meta
		{
			get
			{
				return VWCategoryTransactionsMetadata.Meta();
			}
		}	
		
		#region QueryItem Properties
		
		public esQueryItem CategoryId
		{
			// Each read returns a separate esQueryItem object for the same column.
			get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
		} 
		
		public esQueryItem Name
		{
			get { return new esQueryItem(this, "Name", esSystemType.String); }
		} 
		
		public esQueryItem MainCategoryId
		{
			get { return new esQueryItem(this, "MainCategoryId", esSystemType.Guid); }
		} 
		
		public esQueryItem Type
		{
			// Int16 matches the entity's Nullable<Int16> Type property and the Int16 test in
			// SetProperty's typed branch.
			get { return new esQueryItem(this, "Type", esSystemType.Int16); }
		} 
		
		public esQueryItem MainName
		{
			get { return new esQueryItem(this, "MainName", esSystemType.String); }
		} 
		
		public esQueryItem Index
		{
			get { return new esQueryItem(this, "Index", esSystemType.Int32); }
		} 
		
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		} 
		
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		} 
		
		public esQueryItem Amount
		{
			// Decimal matches the entity's Amount property, which esStrings parses with
			// Convert.ToDecimal.
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); }
		} 
		
		public esQueryItem AccountTransactionId
		{
			get { return new esQueryItem(this, "AccountTransactionId", esSystemType.Guid); }
		} 
		
		public esQueryItem BookingDate
		{
			// DateTime matches the entity's BookingDate property.
			get { return new esQueryItem(this, "BookingDate", esSystemType.DateTime); }
		} 
		
		public esQueryItem BookingText1
		{
			get { return new esQueryItem(this, "BookingText1", esSystemType.String); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.String); }
		} 
		
		public esQueryItem CostCenterId
		{
			get { return new esQueryItem(this, "CostCenterId", esSystemType.Guid); }
		} 
		
		public esQueryItem CostCenter
		{
			get { return new esQueryItem(this, "CostCenter", esSystemType.String); }
		} 
		
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		} 
		
		#endregion
		
	}
}
