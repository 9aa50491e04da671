/*
 * Defines the query type for account transaction detail rows. Each column getter returns a new
 * esQueryItem tied to this query, carrying the column name from AccountTransactionDetailMetadata
 * and its system type, for use in conditions such as the key filter in LoadByPrimaryKeyDynamic.
 * The system type tells the query how to treat values compared against the column, for example
 * Guid for the two key columns and ByteArray for TransactionDetailData. A new item is created on
 * every access, so items hold no state between uses.
 */
using System;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Interfaces;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esAccountTransactionDetailQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return AccountTransactionDetailMetadata.Meta();
			}
		}

		public esQueryItem AccountTransactionDetailId
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.AccountTransactionDetailId, esSystemType.Guid);
			}
		}

		public esQueryItem AccountTransactionId
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.AccountTransactionId, esSystemType.Guid);
			}
		}

		public esQueryItem Currency
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.Currency, esSystemType.String);
			}
		}

		public esQueryItem Amount
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.Amount, esSystemType.Decimal);
			}
		}

		public esQueryItem Description
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.Description, esSystemType.String);
			}
		}

		public esQueryItem DetailType
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.DetailType, esSystemType.Int32);
			}
		}

		public esQueryItem Seq
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.Seq, esSystemType.Int32);
			}
		}

		public esQueryItem TransactionDetailData
		{
			get
			{
                return new esQueryItem(this, AccountTransactionDetailMetadata.ColumnNames.TransactionDetailData, esSystemType.ByteArray);
			}
		}
	}
}
