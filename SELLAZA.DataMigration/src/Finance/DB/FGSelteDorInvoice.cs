/*
 * Maps one row of the main.fg_seltedor_invoice table to an object for LINQ to SQL, with one
 * nullable property per column. Every property setter follows the same path: compare with the
 * stored field, raise PropertyChanging, store the value, then raise PropertyChanged with the
 * property's name, so a DataContext tracking the object is told before each change happens. When
 * rows are read, LINQ to SQL writes into the private fields named by each Storage setting, which
 * skips the setters and raises no events. Amounts and dates are kept as text, with no parsing or
 * validation here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.Finance.DB
{
	/// <summary>
	/// LINQ to SQL puts this name, including the main prefix, into the SQL it generates, so the
	/// table must exist under that qualified name in the connected database.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name = "main.fg_seltedor_invoice")]
	public class FGSelteDorInvoice : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name is passed on every PropertyChanging
		/// call, so listeners cannot tell which property is about to change; the static instance
		/// saves an allocation per set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		/// <summary>
		/// Each backing field is nullable and starts as null, so a freshly constructed invoice
		/// reports null for every column until it is set or loaded.
		/// </summary>
		private int? _contactID;
		
		private string _debtorAccount;
		
		private int? _financialInstitutionID;
		
		private string _invoiceAmount;
		
		private string _invoiceDate;
		
		private string _invoiceNumber;
		
		private int? _journalID;
		
		private int? _language;
		
		private string _overdueDate;
		
		private string _paidDate;
		
		private string _payerAddress;
		
		private string _payerName;
		
		private string _payerSalutation;
		
		private int? _payerTitle;
		
		private string _printedDate;
		
		private int? _rowID;
		
		private string _salutation;
		
		private string _status;
		
		private string _subject;
		
		private string _templateContentBelow;
		
		private int? _termDays;
		
    	/// <summary>
    	/// LINQ to SQL needs this parameterless constructor to create instances when it
    	/// materialises rows, before it fills the fields.
    	/// </summary>
    	public FGSelteDorInvoice()
		{
		}
		
		/// <summary>
		/// AutoSync.Never means the value is not read back from the database after an insert or
		/// update; the object keeps whatever was last assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactID", Name="contact_id", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? ContactID
		{
			get
			{
				return this._contactID;
			}
			set
			{
				// The comparison on int? is lifted: going from null to 5 passes and raises both
				// events, while 5 to 5 or null to null raises none, so assigning the same value
				// again does not mark the row as changed.
				if ((this._contactID != value))
				{
					// The changing event must fire before the field is overwritten, because a
					// tracking DataContext takes its copy of the original values on this event;
					// with the order reversed the copy would already hold the new value and the
					// update would go undetected.
					this.SendPropertyChanging();
					this._contactID = value;
					// The string must match the property name exactly, since bindings and other
					// listeners match on this text.
					this.SendPropertyChanged("ContactID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_debtorAccount", Name="debtor_account", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DebtorAccount
		{
			get
			{
				return this._debtorAccount;
			}
			set
			{
				// For strings != compares content, so an equal string from another source raises
				// no events; null and "" are different, so changing "" to null counts as a change.
				if ((this._debtorAccount != value))
				{
					this.SendPropertyChanging();
					this._debtorAccount = value;
					this.SendPropertyChanged("DebtorAccount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_financialInstitutionID", Name="financial_institution_id", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? FinancialInstitutionID
		{
			get
			{
				return this._financialInstitutionID;
			}
			set
			{
				if ((this._financialInstitutionID != value))
				{
					this.SendPropertyChanging();
					this._financialInstitutionID = value;
					this.SendPropertyChanged("FinancialInstitutionID");
				}
			}
		}
		
		/// <summary>
		/// The amount is a string, so "10.0" and "10.00" count as different values and trigger an
		/// update, and any arithmetic needs the caller to parse it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_invoiceAmount", Name="invoice_amount", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string InvoiceAmount
		{
			get
			{
				return this._invoiceAmount;
			}
			set
			{
				if ((this._invoiceAmount != value))
				{
					this.SendPropertyChanging();
					this._invoiceAmount = value;
					this.SendPropertyChanged("InvoiceAmount");
				}
			}
		}
		
		/// <summary>
		/// Any text is accepted as a date; no format is imposed or checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_invoiceDate", Name="invoice_date", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string InvoiceDate
		{
			get
			{
				return this._invoiceDate;
			}
			set
			{
				if ((this._invoiceDate != value))
				{
					this.SendPropertyChanging();
					this._invoiceDate = value;
					this.SendPropertyChanged("InvoiceDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_invoiceNumber", Name="invoice_number", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string InvoiceNumber
		{
			get
			{
				return this._invoiceNumber;
			}
			set
			{
				if ((this._invoiceNumber != value))
				{
					this.SendPropertyChanging();
					this._invoiceNumber = value;
					this.SendPropertyChanged("InvoiceNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_journalID", Name="journal_id", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? JournalID
		{
			get
			{
				return this._journalID;
			}
			set
			{
				if ((this._journalID != value))
				{
					this.SendPropertyChanging();
					this._journalID = value;
					this.SendPropertyChanged("JournalID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_language", Name="language", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? Language
		{
			get
			{
				return this._language;
			}
			set
			{
				if ((this._language != value))
				{
					this.SendPropertyChanging();
					this._language = value;
					this.SendPropertyChanged("Language");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_overdueDate", Name="overdue_date", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OverdueDate
		{
			get
			{
				return this._overdueDate;
			}
			set
			{
				if ((this._overdueDate != value))
				{
					this.SendPropertyChanging();
					this._overdueDate = value;
					this.SendPropertyChanged("OverdueDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paidDate", Name="paid_date", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PaidDate
		{
			get
			{
				return this._paidDate;
			}
			set
			{
				if ((this._paidDate != value))
				{
					this.SendPropertyChanging();
					this._paidDate = value;
					this.SendPropertyChanged("PaidDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_payerAddress", Name="payer_address", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PayerAddress
		{
			get
			{
				return this._payerAddress;
			}
			set
			{
				if ((this._payerAddress != value))
				{
					this.SendPropertyChanging();
					this._payerAddress = value;
					this.SendPropertyChanged("PayerAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_payerName", Name="payer_name", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PayerName
		{
			get
			{
				return this._payerName;
			}
			set
			{
				if ((this._payerName != value))
				{
					this.SendPropertyChanging();
					this._payerName = value;
					this.SendPropertyChanged("PayerName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_payerSalutation", Name="payer_salutation", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PayerSalutation
		{
			get
			{
				return this._payerSalutation;
			}
			set
			{
				if ((this._payerSalutation != value))
				{
					this.SendPropertyChanging();
					this._payerSalutation = value;
					this.SendPropertyChanged("PayerSalutation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_payerTitle", Name="payer_title", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? PayerTitle
		{
			get
			{
				return this._payerTitle;
			}
			set
			{
				if ((this._payerTitle != value))
				{
					this.SendPropertyChanging();
					this._payerTitle = value;
					this.SendPropertyChanged("PayerTitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_printedDate", Name="printed_date", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PrintedDate
		{
			get
			{
				return this._printedDate;
			}
			set
			{
				if ((this._printedDate != value))
				{
					this.SendPropertyChanging();
					this._printedDate = value;
					this.SendPropertyChanged("PrintedDate");
				}
			}
		}
		
		/// <summary>
		/// The database supplies this key on insert, so LINQ to SQL leaves the column out of the
		/// INSERT; with AutoSync.Never the generated value is not copied back, and RowID keeps its
		/// previous value after SubmitChanges until the row is read again.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rowID", Name="row_id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? RowID
		{
			get
			{
				return this._rowID;
			}
			set
			{
				if ((this._rowID != value))
				{
					this.SendPropertyChanging();
					this._rowID = value;
					this.SendPropertyChanged("RowID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_salutation", Name="salutation", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Salutation
		{
			get
			{
				return this._salutation;
			}
			set
			{
				if ((this._salutation != value))
				{
					this.SendPropertyChanging();
					this._salutation = value;
					this.SendPropertyChanged("Salutation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this.SendPropertyChanging();
					this._status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subject", Name="subject", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Subject
		{
			get
			{
				return this._subject;
			}
			set
			{
				if ((this._subject != value))
				{
					this.SendPropertyChanging();
					this._subject = value;
					this.SendPropertyChanged("Subject");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_templateContentBelow", Name="template_content_below", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TemplateContentBelow
		{
			get
			{
				return this._templateContentBelow;
			}
			set
			{
				if ((this._templateContentBelow != value))
				{
					this.SendPropertyChanging();
					this._templateContentBelow = value;
					this.SendPropertyChanged("TemplateContentBelow");
				}
			}
		}
		
		/// <summary>
		/// Nothing here derives OverdueDate from InvoiceDate and TermDays; each is stored exactly
		/// as assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_termDays", Name="term_days", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public int? TermDays
		{
			get
			{
				return this._termDays;
			}
			set
			{
				if ((this._termDays != value))
				{
					this.SendPropertyChanging();
					this._termDays = value;
					this.SendPropertyChanged("TermDays");
				}
			}
		}
		
		/// <summary>
		/// A DataContext subscribes here to learn that an object is about to change; with no
		/// subscriber, sets proceed without notification.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The event is raised only when there is at least one subscriber; the method is virtual,
		/// so a derived class can change how notifications go out.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call builds new args carrying the specific property
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
