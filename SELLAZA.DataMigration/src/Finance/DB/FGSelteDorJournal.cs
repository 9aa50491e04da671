/*
 * Maps rows of the main.fg_seltedor_journal table for LINQ to SQL and announces changes through
 * INotifyPropertyChanging and INotifyPropertyChanged. Each setter does nothing on an equal value.
 * Otherwise it calls its OnXChanging hook, raises PropertyChanging, writes the backing field,
 * raises PropertyChanged with the property name and calls its OnXChanged hook. Both events go out
 * only through SendPropertyChanging and SendPropertyChanged, and every changing notice reuses the
 * static emptyChangingEventArgs. Rows loaded by LINQ to SQL are written straight into the Storage
 * fields named in each ColumnAttribute, so loaded values bypass the setters and raise no events.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System;
namespace SELLAZA.DataMigration.Finance.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_journal")]
	public  partial class FGSelteDorJournal : global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// Maps one row of main.fg_seltedor_journal for LINQ to SQL. Every column is a nullable int or
		/// a string, so any field of a row can come back null. Amounts and dates are TEXT and stay
		/// unparsed strings in this class.
		/// </summary>
		private string _amount;
		
		/// <summary>
		/// _creditAccountID and _debitAccountID hold ids only; this class has no association to an
		/// account entity, so joins have to be written in queries.
		/// </summary>
		private global::System.Nullable<int> _creditAccountID;
		
		private global::System.Nullable<int> _debitAccountID;
		
		private string _description;
		
		/// <summary>
		/// _entryDate keeps the raw column text; nothing here checks or parses its format.
		/// </summary>
		private string _entryDate;
		
		private global::System.Nullable<int> _fiscalYearID;
		
		private global::System.Nullable<int> _journalNo;
		
		private global::System.Nullable<int> _openingBooking;
		
		private global::System.Nullable<int> _openItem;
		
		/// <summary>
		/// _rowID starts null for a new object and only gains a value when set in code or loaded
		/// from a row.
		/// </summary>
		private global::System.Nullable<int> _rowID;
		
		private global::System.Nullable<int> _sortOrder;
		
		private global::System.Nullable<int> _type;
		
		private string _receipt;

		/// <summary>
		/// Amount is a string, so comparing or ordering it as text puts "100" before "20"; parse it
		/// before doing arithmetic or numeric sorting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_amount", Name="amount", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Amount
		{
			get
			{
				return this._amount;
			}
			set
			{
				// String != compares contents, so assigning an equal string that is a different
				// instance raises no events and leaves the field as it is.
				if ((this._amount != value))
				{
					// The Changing hook sees the new value while the field still holds the old
					// one; the Changed hook runs after both events, with the new value in place.
					this.OnAmountChanging(value);
					// PropertyChanging must come before the field is written, because a
					// DataContext tracking this entity uses that event to record the original
					// values it later compares in SubmitChanges.
					this.SendPropertyChanging();
					this._amount = value;
					// The name passed must match the property name, or bound listeners will look
					// up the wrong member.
					this.SendPropertyChanged("Amount");
					this.OnAmountChanged();
				}
			}
		}

		/// <summary>
		/// AutoSync.Never, here and on every column, tells LINQ to SQL not to read this column back
		/// from the database after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_creditAccountID", Name="credit_account_id", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> CreditAccountID
		{
			get
			{
				return this._creditAccountID;
			}
			set
			{
				// Lifted != on int? treats two nulls as equal and null as different from 0, so
				// setting null over 0 does raise the events.
				if ((this._creditAccountID != value))
				{
					this.OnCreditAccountIDChanging(value);
					this.SendPropertyChanging();
					this._creditAccountID = value;
					this.SendPropertyChanged("CreditAccountID");
					this.OnCreditAccountIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_debitAccountID", Name="debit_account_id", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> DebitAccountID
		{
			get
			{
				return this._debitAccountID;
			}
			set
			{
				if ((this._debitAccountID != value))
				{
					this.OnDebitAccountIDChanging(value);
					this.SendPropertyChanging();
					this._debitAccountID = value;
					this.SendPropertyChanged("DebitAccountID");
					this.OnDebitAccountIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entryDate", Name="entry_date", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string EntryDate
		{
			get
			{
				return this._entryDate;
			}
			set
			{
				if ((this._entryDate != value))
				{
					this.OnEntryDateChanging(value);
					this.SendPropertyChanging();
					this._entryDate = value;
					this.SendPropertyChanged("EntryDate");
					this.OnEntryDateChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fiscalYearID", Name="fiscalyear_id", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> FiscalYearID
		{
			get
			{
				return this._fiscalYearID;
			}
			set
			{
				if ((this._fiscalYearID != value))
				{
					this.OnFiscalYearIDChanging(value);
					this.SendPropertyChanging();
					this._fiscalYearID = value;
					this.SendPropertyChanged("FiscalYearID");
					this.OnFiscalYearIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_journalNo", Name="journal_no", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> JournalNo
		{
			get
			{
				return this._journalNo;
			}
			set
			{
				if ((this._journalNo != value))
				{
					this.OnJournalNoChanging(value);
					this.SendPropertyChanging();
					this._journalNo = value;
					this.SendPropertyChanged("JournalNo");
					this.OnJournalNoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_openingBooking", Name="opening_booking", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> OpeningBooking
		{
			get
			{
				return this._openingBooking;
			}
			set
			{
				if ((this._openingBooking != value))
				{
					this.OnOpeningBookingChanging(value);
					this.SendPropertyChanging();
					this._openingBooking = value;
					this.SendPropertyChanged("OpeningBooking");
					this.OnOpeningBookingChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_openItem", Name="open_item", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> OpenItem
		{
			get
			{
				return this._openItem;
			}
			set
			{
				if ((this._openItem != value))
				{
					this.OnOpenItemChanging(value);
					this.SendPropertyChanging();
					this._openItem = value;
					this.SendPropertyChanged("OpenItem");
					this.OnOpenItemChanged();
				}
			}
		}

		/// <summary>
		/// row_id is the primary key and is generated by the database; with AutoSync.Never,
		/// SubmitChanges does not copy the generated number back into RowID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rowID", Name="row_id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> RowID
		{
			get
			{
				return this._rowID;
			}
			set
			{
				// Changing RowID on an object the DataContext already tracks alters its primary
				// key, which LINQ to SQL rejects for tracked entities.
				if ((this._rowID != value))
				{
					this.OnRowIDChanging(value);
					this.SendPropertyChanging();
					this._rowID = value;
					this.SendPropertyChanged("RowID");
					this.OnRowIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sortOrder", Name="sort_order", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> SortOrder
		{
			get
			{
				return this._sortOrder;
			}
			set
			{
				if ((this._sortOrder != value))
				{
					this.OnSortOrderChanging(value);
					this.SendPropertyChanging();
					this._sortOrder = value;
					this.SendPropertyChanged("SortOrder");
					this.OnSortOrderChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="type", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> Type
		{
			get
			{
				return this._type;
			}
			set
			{
				if ((this._type != value))
				{
					this.OnTypeChanging(value);
					this.SendPropertyChanging();
					this._type = value;
					this.SendPropertyChanged("Type");
					this.OnTypeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_receipt", Name="receipt", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Receipt
		{
			get
			{
				return this._receipt;
			}
			set
			{
				if ((this._receipt != value))
				{
					this.OnReceiptChanging(value);
					this.SendPropertyChanging();
					this._receipt = value;
					this.SendPropertyChanged("Receipt");
					this.OnReceiptChanged();
				}
			}
		}
		
		/// <summary>
		/// Raised with an empty property name before any column value changes; subscribers learn
		/// that something is changing, not what.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after the field is written, carrying the name of the property that changed.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Protected and virtual, so a derived class can override how the changing notice is
		/// raised; with no subscriber it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Reuses the single shared args object instead of allocating one per change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notice, this builds new event args on every call, so each one
		/// carries its property name.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		#region Changed/Changing methods
		
		/// <summary>
		/// Partial methods with no implementing declaration are removed, along with every call to
		/// them, at compile time, so each hook costs nothing until another part of this partial
		/// class gives it a body.
		/// </summary>
		partial void OnAmountChanged(); 
		
		/// <summary>
		/// Changing hooks take the incoming value and return void, so they can observe it or throw,
		/// but they cannot replace it.
		/// </summary>
		partial void OnAmountChanging(string value); 
		
		partial void OnCreditAccountIDChanging(global::System.Nullable<int> value); 

		partial void OnCreditAccountIDChanged(); 
		
		partial void OnDebitAccountIDChanged(); 
		
		partial void OnDebitAccountIDChanging(global::System.Nullable<int> value); 

		partial void OnDescriptionChanged(); 
		
		partial void OnDescriptionChanging(string value); 
		
		partial void OnEntryDateChanged(); 
		
		partial void OnEntryDateChanging(string value); 
		
		partial void OnFiscalYearIDChanged(); 
		
		partial void OnFiscalYearIDChanging(global::System.Nullable<int> value); 
		
		partial void OnJournalNoChanged(); 
		
		partial void OnJournalNoChanging(global::System.Nullable<int> value); 
		
		partial void OnOpeningBookingChanged(); 
		
		partial void OnOpeningBookingChanging(global::System.Nullable<int> value); 
		
		partial void OnOpenItemChanged(); 
		
		partial void OnOpenItemChanging(global::System.Nullable<int> value); 
		
		partial void OnRowIDChanged(); 
		
		partial void OnRowIDChanging(global::System.Nullable<int> value); 
		
		partial void OnSortOrderChanged(); 
		
		partial void OnSortOrderChanging(global::System.Nullable<int> value); 
		
		partial void OnTypeChanged(); 
		
		partial void OnTypeChanging(global::System.Nullable<int> value); 
		
		partial void OnReceiptChanged(); 
		
		partial void OnReceiptChanging(string value); 
		#endregion
		
		/// <summary>
		/// Created once for the type and never reassigned, so every SendPropertyChanging call hands
		/// out the same object.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs("");
	}
}
