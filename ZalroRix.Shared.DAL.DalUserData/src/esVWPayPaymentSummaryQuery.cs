/*
 * Base query for VWPayPaymentSummary. Each column property returns a new esQueryItem bound to this
 * query, with the column's name and type, for use in building criteria. Its metadata comes from
 * the same VWPayPaymentSummaryMetadata as the collection.
 */
using System;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPayPaymentSummaryQuery : esDynamicQuery
	{
		#region IMetadata Methods

		override protected IMetadata Meta
		{
			get{ return VWPayPaymentSummaryMetadata.Meta();}
		}	

		#endregion

		#region QueryItem

		/// <summary>
		/// Each access creates a new item; the name must match the column name in the metadata.
		/// </summary>
		public esQueryItem PayTechBankName
		{
			get { return new esQueryItem(this, "PayTechBankName", esSystemType.String); }
		}

		public esQueryItem PayValnerelClearingNo
		{
			get { return new esQueryItem(this, "PayValnerelClearingNo", esSystemType.String); }
		}

		public esQueryItem PayBankDescription
		{
			get { return new esQueryItem(this, "PayBankDescription", esSystemType.String); }
		}

		public esQueryItem Anzahl
		{
			get { return new esQueryItem(this, "Anzahl", esSystemType.Int32); }
		}

		public esQueryItem Total
		{
			get { return new esQueryItem(this, "Total", esSystemType.Decimal); }
		}

		#endregion
	}
}
