/*
 * Defines the abstract base query for QrInvoice, with one property per column that yields an
 * esQueryItem naming the column and its value type. These items build conditions, as in
 * query.Where(query.Id == id) in esQrInvoice. Their types match the entity's String, DateTime and
 * Int32 columns.
 */
#region Using Directives

using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esQrInvoiceQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return QrInvoiceMetadata.Meta();
			}
		}

		#region QueryItemFromName

		/// <summary>
		/// Each access creates a new esQueryItem bound to this query, so an item belongs to the
		/// query instance it was taken from.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, "Id", esSystemType.String);
			}
		}

		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, "MandatorId", esSystemType.String);
			}
		}

		public esQueryItem InvoiceNumber
		{
			get
			{
				return new esQueryItem(this, "InvoiceNumber", esSystemType.String);
			}
		}

		public esQueryItem TemplateName
		{
			get
			{
				return new esQueryItem(this, "TemplateName", esSystemType.String);
			}
		}

		public esQueryItem InvoiceDescription
		{
			get
			{
				return new esQueryItem(this, "InvoiceDescription", esSystemType.String);
			}
		}

		public esQueryItem DueDate
		{
			get
			{
				// Typed DateTime to match the entity's DateTime? column; Created and Updated use
				// the same type.
				return new esQueryItem(this, "DueDate", esSystemType.DateTime);
			}
		}

		public esQueryItem DueDatePeriod
		{
			get
			{
				return new esQueryItem(this, "DueDatePeriod", esSystemType.Int32);
			}
		}

		public esQueryItem InvoiceItems
		{
			get
			{
				return new esQueryItem(this, "InvoiceItems", esSystemType.String);
			}
		}

		public esQueryItem InvoiceSeries
		{
			get
			{
				return new esQueryItem(this, "InvoiceSeries", esSystemType.String);
			}
		}

		public esQueryItem QrCode
		{
			get
			{
				return new esQueryItem(this, "QrCode", esSystemType.String);
			}
		}

		public esQueryItem Created
		{
			get
			{
				return new esQueryItem(this, "Created", esSystemType.DateTime);
			}
		}

		public esQueryItem Updated
		{
			get
			{
				return new esQueryItem(this, "Updated", esSystemType.DateTime);
			}
		}

		#endregion
	}
}
