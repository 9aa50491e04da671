/*
 * Base query for the VWLastTxPerMonth view; it uses the shared metadata and exposes one query item
 * per column. Each property returns a new esQueryItem tied to this query with the column name and
 * its system type, so repeated reads give separate items for the same column.
 */
using System;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWLastTxPerMonthQuery : esDynamicQuery
	{
		protected esVWLastTxPerMonthQuery() : base()
		{
		}
		
		#region Properties

		override protected IMetadata Meta
		{
			get
			{
				return VWLastTxPerMonthMetadata.Meta();
			}
		}	
		
		public esQueryItem AccountId
		{
			get
			{
				return new esQueryItem(this, VWLastTxPerMonthMetadata.ColumnNames.AccountId, esSystemType.Guid);
			}
		} 
		
		public esQueryItem Year
		{
			get
			{
				return new esQueryItem(this, VWLastTxPerMonthMetadata.ColumnNames.Year, esSystemType.Int32);
			}
		} 
		
		public esQueryItem Month
		{
			get
			{
				return new esQueryItem(this, VWLastTxPerMonthMetadata.ColumnNames.Month, esSystemType.Int32);
			}
		} 
		
		public esQueryItem BookingDate
		{
			get
			{
				return new esQueryItem(this, VWLastTxPerMonthMetadata.ColumnNames.BookingDate, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem ClosingBalance
		{
			get
			{
				return new esQueryItem(this, VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance, esSystemType.Decimal);
			}
		} 
		
		#endregion
		
	}
}
