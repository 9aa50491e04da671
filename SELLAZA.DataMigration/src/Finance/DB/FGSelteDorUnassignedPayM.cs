/*
 * Maps rows of main.fg_seltedor_unassigned_paym for LINQ to SQL as a change-notifying entity with
 * fourteen mapped columns, row_id being the database-generated primary key. Each setter runs only
 * when the incoming value differs. It then calls its OnXChanging hook, raises PropertyChanging,
 * stores the value, raises PropertyChanged and calls its OnXChanged hook, in that order. When LINQ
 * to SQL loads a row, it writes the Storage fields named in the ColumnAttribute directly, so no
 * hooks or events fire for loaded values. Within this class, SendPropertyChanging and
 * SendPropertyChanged are the only places the events are raised.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System;
namespace SELLAZA.DataMigration.Finance.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_unassigned_paym")]
	public  partial class FGSelteDorUnassignedPayM : global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// Maps one row of main.fg_seltedor_unassigned_paym for LINQ to SQL. The dates and the total
		/// are TEXT columns, so values from typed source fields must be turned into strings before
		/// they are assigned here.
		/// </summary>
		private string _beSriD;
		
		/// <summary>
		/// _bookingDate, _importDate, _postingDate and _valueDate are all strings, so any two of
		/// them compare as text, not as dates.
		/// </summary>
		private string _bookingDate;
		
		/// <summary>
		/// _documentID may be null; nothing here links it to another entity, so finding the related
		/// row takes a separate query.
		/// </summary>
		private global::System.Nullable<int> _documentID;
		
		/// <summary>
		/// The field is spelled _fibUaCcount while the property is FibUAccount; the Storage string
		/// names the field, so a rename has to change both, or LINQ to SQL fails to map the column.
		/// </summary>
		private string _fibUaCcount;
		
		private string _importDate;
		
		/// <summary>
		/// The property is called New because new is reserved in C#; the column name string can
		/// still be new.
		/// </summary>
		private global::System.Nullable<int> _new;
		
		private string _postingDate;
		
		private string _referenceNo;
		
		/// <summary>
		/// _rejectCode and _status are int?, so a value that was never set stays null instead of
		/// defaulting to 0.
		/// </summary>
		private global::System.Nullable<int> _rejectCode;
		
		private global::System.Nullable<int> _rowID;
		
		private global::System.Nullable<int> _status;
		
		/// <summary>
		/// _totalAmount holds the total as text; parse it before summing, since adding two such
		/// strings concatenates them, e.g. "1.5" + "2" gives "1.52".
		/// </summary>
		private string _totalAmount;
		
		private string _trX;
		
		private string _valueDate;

		/// <summary>
		/// Stores whatever text is assigned; no trimming or length check happens on the way in.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_beSriD", Name="besrid", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BeSriD
		{
			get
			{
				return this._beSriD;
			}
			set
			{
				// Strings compare by content, so re-assigning an equal value raises nothing, while
				// null and an empty string count as different values.
				if ((this._beSriD != value))
				{
					this.OnBeSriDChanging(value);
					// The changing notice must fire while the old value is still in the field,
					// because change tracking takes its snapshot of original values at that
					// moment.
					this.SendPropertyChanging();
					this._beSriD = value;
					this.SendPropertyChanged("BeSriD");
					this.OnBeSriDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bookingDate", Name="booking_date", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BookingDate
		{
			get
			{
				return this._bookingDate;
			}
			set
			{
				if ((this._bookingDate != value))
				{
					this.OnBookingDateChanging(value);
					this.SendPropertyChanging();
					this._bookingDate = value;
					this.SendPropertyChanged("BookingDate");
					this.OnBookingDateChanged();
				}
			}
		}

		/// <summary>
		/// Like every other column here, AutoSync.Never means LINQ to SQL never refreshes this
		/// property from the database after a submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_documentID", Name="document_id", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> DocumentID
		{
			get
			{
				return this._documentID;
			}
			set
			{
				// int? != is lifted: null against null skips the update, while null against 5 or 5
				// against null goes through.
				if ((this._documentID != value))
				{
					this.OnDocumentIDChanging(value);
					this.SendPropertyChanging();
					this._documentID = value;
					this.SendPropertyChanged("DocumentID");
					this.OnDocumentIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fibUaCcount", Name="fibu_account", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string FibUAccount
		{
			get
			{
				return this._fibUaCcount;
			}
			set
			{
				if ((this._fibUaCcount != value))
				{
					this.OnFibUAccountChanging(value);
					this.SendPropertyChanging();
					this._fibUaCcount = value;
					this.SendPropertyChanged("FibUAccount");
					this.OnFibUAccountChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_importDate", Name="import_date", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ImportDate
		{
			get
			{
				return this._importDate;
			}
			set
			{
				if ((this._importDate != value))
				{
					this.OnImportDateChanging(value);
					this.SendPropertyChanging();
					this._importDate = value;
					this.SendPropertyChanged("ImportDate");
					this.OnImportDateChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_new", Name="new", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> New
		{
			get
			{
				return this._new;
			}
			set
			{
				if ((this._new != value))
				{
					this.OnNewChanging(value);
					this.SendPropertyChanging();
					this._new = value;
					this.SendPropertyChanged("New");
					this.OnNewChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_postingDate", Name="posting_date", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PostingDate
		{
			get
			{
				return this._postingDate;
			}
			set
			{
				if ((this._postingDate != value))
				{
					this.OnPostingDateChanging(value);
					this.SendPropertyChanging();
					this._postingDate = value;
					this.SendPropertyChanged("PostingDate");
					this.OnPostingDateChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_referenceNo", Name="reference_no", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ReferenceNo
		{
			get
			{
				return this._referenceNo;
			}
			set
			{
				if ((this._referenceNo != value))
				{
					this.OnReferenceNoChanging(value);
					this.SendPropertyChanging();
					this._referenceNo = value;
					this.SendPropertyChanged("ReferenceNo");
					this.OnReferenceNoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rejectCode", Name="reject_code", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> RejectCode
		{
			get
			{
				return this._rejectCode;
			}
			set
			{
				if ((this._rejectCode != value))
				{
					this.OnRejectCodeChanging(value);
					this.SendPropertyChanging();
					this._rejectCode = value;
					this.SendPropertyChanged("RejectCode");
					this.OnRejectCodeChanged();
				}
			}
		}

		/// <summary>
		/// Primary key, generated by the database on insert; AutoSync.Never leaves RowID unchanged
		/// after SubmitChanges, so code that needs the new key has to read it back itself.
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
				// Assigning a different key to an entity the DataContext already tracks is
				// rejected by LINQ to SQL when changes are submitted.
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<int> Status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this.OnStatusChanging(value);
					this.SendPropertyChanging();
					this._status = value;
					this.SendPropertyChanged("Status");
					this.OnStatusChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_totalAmount", Name="total_amount", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TotalAmount
		{
			get
			{
				return this._totalAmount;
			}
			set
			{
				if ((this._totalAmount != value))
				{
					this.OnTotalAmountChanging(value);
					this.SendPropertyChanging();
					this._totalAmount = value;
					this.SendPropertyChanged("TotalAmount");
					this.OnTotalAmountChanged();
				}
			}
		}

		/// <summary>
		/// The column is trx; the odd casing of TRx and _trX exists only in the C# names, and the
		/// strings in the attribute must keep matching them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_trX", Name="trx", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TRx
		{
			get
			{
				return this._trX;
			}
			set
			{
				if ((this._trX != value))
				{
					this.OnTRxChanging(value);
					this.SendPropertyChanging();
					this._trX = value;
					this.SendPropertyChanged("TRx");
					this.OnTRxChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_valueDate", Name="value_date", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ValueDate
		{
			get
			{
				return this._valueDate;
			}
			set
			{
				if ((this._valueDate != value))
				{
					this.OnValueDateChanging(value);
					this.SendPropertyChanging();
					this._valueDate = value;
					this.SendPropertyChanged("ValueDate");
					this.OnValueDateChanged();
				}
			}
		}
		
		/// <summary>
		/// PropertyChanging always arrives with the shared empty-name args, so a handler cannot
		/// tell which property is about to change.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// PropertyChanged carries the property's C# name, such as "FibUAccount", not the column
		/// name fibu_account.
		/// </summary>
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached; otherwise it notifies every subscriber before
		/// the field changes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh args on each call so the property name travels with the event; a derived
		/// class may override this to change how the event is raised.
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
		/// A hook left without a body is dropped at compile time together with its call sites, so
		/// the setters then run only the two events and the assignment.
		/// </summary>
		partial void OnBeSriDChanged(); 
		
		/// <summary>
		/// Changing hooks receive the proposed value; throwing from one stops the setter before any
		/// event or assignment happens.
		/// </summary>
		partial void OnBeSriDChanging(string value); 
		
		partial void OnBookingDateChanged(); 
		
		partial void OnBookingDateChanging(string value); 
		
		partial void OnDocumentIDChanged(); 
		
		partial void OnDocumentIDChanging(global::System.Nullable<int> value); 
		
		partial void OnFibUAccountChanged(); 
		
		partial void OnFibUAccountChanging(string value); 
		
		partial void OnImportDateChanged(); 
		
		partial void OnImportDateChanging(string value); 
		
		partial void OnNewChanged(); 
		
		partial void OnNewChanging(global::System.Nullable<int> value); 
		
		partial void OnPostingDateChanged(); 
		
		partial void OnPostingDateChanging(string value); 
		
		partial void OnReferenceNoChanged(); 
		
		partial void OnReferenceNoChanging(string value); 
		
		partial void OnRejectCodeChanged(); 
		
		partial void OnRejectCodeChanging(global::System.Nullable<int> value); 
		
		partial void OnRowIDChanged(); 
		
		partial void OnRowIDChanging(global::System.Nullable<int> value); 
		
		partial void OnStatusChanged(); 
		
		partial void OnStatusChanging(global::System.Nullable<int> value); 
		
		partial void OnTotalAmountChanged(); 
		
		partial void OnTotalAmountChanging(string value); 
		
		partial void OnTRxChanged(); 
		
		partial void OnTRxChanging(string value); 
		
		partial void OnValueDateChanged(); 
		
		partial void OnValueDateChanging(string value); 
		#endregion
		
		/// <summary>
		/// One instance for the whole type, set up before first use and shared by every object.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs("");
	}
}
