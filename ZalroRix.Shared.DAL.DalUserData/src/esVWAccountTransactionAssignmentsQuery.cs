/*
 * Abstract dynamic-query base for the VWAccountTransactionAssignments view. Each property hands
 * out an esQueryItem that names one column and its esSystemType, for use in building query
 * clauses. Column metadata comes from VWAccountTransactionAssignmentsMetadata through Meta.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using EntitySpaces.Core;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWAccountTransactionAssignmentsQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get
			{
				return VWAccountTransactionAssignmentsMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Each read builds a new esQueryItem bound to this query, so two reads give two separate
		/// item objects for the same column.
		/// </summary>
		public esQueryItem AccountTransactionId
		{
			get
			{
				return new esQueryItem(this, "AccountTransactionId", esSystemType.Guid);
			}
		}
		
		public esQueryItem AccountId
		{
			get
			{
				return new esQueryItem(this, "AccountId", esSystemType.Guid);
			}
		}
		
		public esQueryItem BookingDate
		{
			get
			{
				// Typed DateTime, matching the nullable DateTime BookingDate on the proxy stub.
				return new esQueryItem(this, "BookingDate", esSystemType.DateTime);
			}
		}
		
		public esQueryItem BookingText1
		{
			get
			{
				return new esQueryItem(this, "BookingText1", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText2
		{
			get
			{
				return new esQueryItem(this, "BookingText2", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText3
		{
			get
			{
				return new esQueryItem(this, "BookingText3", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText4
		{
			get
			{
				return new esQueryItem(this, "BookingText4", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText5
		{
			get
			{
				return new esQueryItem(this, "BookingText5", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText6
		{
			get
			{
				return new esQueryItem(this, "BookingText6", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText7
		{
			get
			{
				return new esQueryItem(this, "BookingText7", esSystemType.String);
			}
		}
		
		public esQueryItem BookingText8
		{
			get
			{
				return new esQueryItem(this, "BookingText8", esSystemType.String);
			}
		}
		
		public esQueryItem Amount
		{
			get
			{
				// Amount and CategoryAmount are both Decimal, while the Id columns are Guid.
				return new esQueryItem(this, "Amount", esSystemType.Decimal);
			}
		}
		
		public esQueryItem TxIdIntraDay
		{
			get
			{
				return new esQueryItem(this, "TxIdIntraDay", esSystemType.Int32);
			}
		}
		
		public esQueryItem BookingFlag
		{
			get
			{
				return new esQueryItem(this, "BookingFlag", esSystemType.Int32);
			}
		}
		
		public esQueryItem AccountTransactionDescriptionId
		{
			get
			{
				return new esQueryItem(this, "AccountTransactionDescriptionId", esSystemType.Guid);
			}
		}
		
		public esQueryItem CategoryId
		{
			get
			{
				return new esQueryItem(this, "CategoryId", esSystemType.Guid);
			}
		}
		
		public esQueryItem Index
		{
			get
			{
				// "Index" is passed as a column name string, not used as an indexer.
				return new esQueryItem(this, "Index", esSystemType.Int32);
			}
		}
		
		public esQueryItem Flag
		{
			get
			{
				return new esQueryItem(this, "Flag", esSystemType.Int32);
			}
		}
		
		public esQueryItem Comment
		{
			get
			{
				return new esQueryItem(this, "Comment", esSystemType.String);
			}
		}
		
		public esQueryItem CategoryAmount
		{
			get
			{
				return new esQueryItem(this, "CategoryAmount", esSystemType.Decimal);
			}
		}
		
		public esQueryItem CostCenterId
		{
			get
			{
				return new esQueryItem(this, "CostCenterId", esSystemType.Guid);
			}
		}
		
		public esQueryItem CategoryName
		{
			get
			{
				return new esQueryItem(this, "CategoryName", esSystemType.String);
			}
		}
		
		public esQueryItem SplitCount
		{
			get
			{
				// SplitCount is Int32, like TxIdIntraDay, BookingFlag, Index and Flag.
				return new esQueryItem(this, "SplitCount", esSystemType.Int32);
			}
		}
		
	}
}
