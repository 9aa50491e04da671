/*
 * Abstract dynamic-query base for the PayPayment table. Each column property returns a new
 * esQueryItem bound to this query, with the column name and its system type. Callers combine these
 * items into conditions, as LoadByPrimaryKeyDynamic does with query.PayPaymentId == payPaymentId.
 * Meta supplies the table's metadata to the query.
 */
using System;
using System.Data.Common;
using System.CodeDom.Compiler;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// This class provides the base Dynamic Query functionality for the
    /// 'PayPayment' table.
    /// </summary>
	
	[Serializable]
    public abstract class esPayPaymentQuery : esDynamicQuery
    {
		protected esPayPaymentQuery()
		{
		}

		override protected IMetadata Meta
		{
			get
			{
				return PayPaymentMetadata.Meta();
			}
		}
		
		/// <summary>
		/// A new item is created on every read, so items built from separate reads share no state
		/// beyond this query.
		/// </summary>
		public esQueryItem PayPaymentId
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PayPaymentId, esSystemType.Guid);
			}
		} 
		
		public esQueryItem PaymentId
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PaymentId, esSystemType.Guid);
			}
		} 
		
		public esQueryItem PayDueDate
		{
			get
			{
				// The system type matches the entity's DateTime? property, so values compared
				// against this item are treated as dates.
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PayDueDate, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem PayTechBankName
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PayTechBankName, esSystemType.String);
			}
		} 
		
		public esQueryItem PayBankDescription
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PayBankDescription, esSystemType.String);
			}
		} 
		
		public esQueryItem PayValnerelClearingNo
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.PayValnerelClearingNo, esSystemType.String);
			}
		} 
		
		public esQueryItem Salary
		{
			get
			{
				// Typed as Boolean to match the entity's Salary property.
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.Salary, esSystemType.Boolean);
			}
		} 
		
		public esQueryItem Flag1
		{
			get
			{
				// Flag1 to Flag3 are typed Int16 to match the entity's short properties.
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.Flag1, esSystemType.Int16);
			}
		} 
		
		public esQueryItem Flag2
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.Flag2, esSystemType.Int16);
			}
		} 
		
		public esQueryItem Flag3
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.Flag3, esSystemType.Int16);
			}
		} 
		
		public esQueryItem StringFlag
		{
			get
			{
				return new esQueryItem(this, PayPaymentMetadata.ColumnNames.StringFlag, esSystemType.String);
			}
		} 
    }
}
