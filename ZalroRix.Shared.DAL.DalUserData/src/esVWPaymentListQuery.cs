/*
 * Typed query builder for the VWPaymentList view. Each column property returns a fresh esQueryItem
 * bound to this query, carrying the column name from the shared metadata and its system type, for
 * use in conditions, ordering and select lists.
 */
#region Using directives

using System;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPaymentListQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return VWPaymentListMetadata.Meta();
			}
		}
		
		/// <summary>
		/// A new item is built on every access, so nothing is shared between expressions that use
		/// the same column.
		/// </summary>
		public esQueryItem PaymentListId
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.PaymentListId, esSystemType.Guid);
			}
		} 
		
		public esQueryItem Name
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.Name, esSystemType.String);
			}
		} 
		
		public esQueryItem Description
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.Description, esSystemType.String);
			}
		} 
		
		public esQueryItem Count
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.Count, esSystemType.Int32);
			}
		} 
		
		public esQueryItem Amount
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.Amount, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, VWPaymentListMetadata.ColumnNames.MandatorId, esSystemType.Int32);
			}
		} 
		
	}
}
