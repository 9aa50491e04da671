/*
 * Maps one row of the main.fg_seltedor_financial_institution table to an object for LINQ to SQL,
 * with one property per column and no logic beyond storing values. Each property's Column
 * attribute names a private backing field, so LINQ to SQL fills and reads those fields directly
 * when loading or saving rows, while code that goes through the setters triggers change
 * notification. A setter that receives a new value raises PropertyChanging before the write and
 * PropertyChanged after it. This lets a DataContext that tracks the object record its state before
 * the first edit and then see which member moved. Most columns are TEXT and map to string; the
 * four INTEGER columns map to nullable int, so SQL NULL reads back as null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
namespace SELLAZA.DataMigration.Finance.DB
{
	/// <summary>
	/// The table name carries the main schema prefix, so the mapping targets that qualified table;
	/// the class is not sealed and its two notify methods are virtual, so a subclass can change how
	/// events are raised.
	/// </summary>
	[Table(Name="main.fg_seltedor_financial_institution")]
	public class FGSelteDorFinancialInstitution: INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every instance and every setter, so one allocation serves all calls; it
		/// carries an empty property name, so PropertyChanging listeners learn only that something
		/// on this object is about to change, not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Backing fields are null after construction; each is named in a Column attribute's
		/// Storage, so LINQ to SQL writes query results straight into them without going through
		/// the setters or raising events.
		/// </summary>
		private string _abSEmail;
		private string _account;
		private string _bankAddR1;
		private string _bankAddR2;
		private string _bankAddR3;
		private string _bankAddR4;
		/// <summary>
		/// Nullable because the INTEGER column may hold NULL; a row with NULL in bank_code yields
		/// null here rather than 0.
		/// </summary>
		private System.Nullable<int> _bankCode;
		private string _bankIid;
		private string _beSriD;
		private string _billerID;
		private string _branch;
		private string _code;
		private string _currency;
		private string _esRaCcountBank;
		private System.Nullable<int> _esRtyp;
		private string _inStItUt;
		private System.Nullable<int> _ipICharge;
		private string _name;
		private string _nextRnr;
		private string _releaseCode;
		/// <summary>
		/// Backing field for the primary key; it stays null on a new object until something assigns
		/// it.
		/// </summary>
		private System.Nullable<int> _rowID;
		private string _senderAddR1;
		private string _senderAddR2;
		private string _senderAddR3;
		private string _senderAddR4;
		private string _senderFacsimile;
		private string _senderPhone;
		private string _verIAddR1;
		private string _verIAddR2;
		private string _verIAddR3;
		private string _verIAddR4;
		/// <summary>
		/// Sets nothing, so a new instance has every column null.
		/// </summary>
		public FGSelteDorFinancialInstitution()
		{
		}
		/// <summary>
		/// Every column in this class repeats this pattern: TEXT maps to string, Storage points at
		/// the field, and AutoSync.Never tells LINQ to SQL not to read the column back from the
		/// database after an insert or update, so the object keeps whatever value it held in
		/// memory.
		/// </summary>
		[Column(Storage="_abSEmail", Name="abs_email", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ABsEmail
		{
			get
			{
				return this._abSEmail;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string, or null over
				// null, changes nothing and raises no event; listeners hear only of real changes.
				if ((this._abSEmail != value))
				{
					// Must run before the field is written: a listener such as the LINQ to SQL
					// change tracker copies the object's current values on this event, and raising
					// it after the write would capture the new value as the original.
					this.SendPropertyChanging();
					this._abSEmail = value;
					// The name passed is the property name, not the column name abs_email, so
					// listeners must match on property names such as ABsEmail.
					this.SendPropertyChanged("ABsEmail");
				}
			}
		}
		
		[Column(Storage="_account", Name="account", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Account
		{
			get
			{
				return this._account;
			}
			set
			{
				if ((this._account != value))
				{
					this.SendPropertyChanging();
					this._account = value;
					this.SendPropertyChanged("Account");
				}
			}
		}
		
		/// <summary>
		/// bank_addr1 to bank_addr4 map to four independent string properties; nothing here joins
		/// them or checks that earlier lines are filled before later ones.
		/// </summary>
		[Column(Storage="_bankAddR1", Name="bank_addr1", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BankAddR1
		{
			get
			{
				return this._bankAddR1;
			}
			set
			{
				if ((this._bankAddR1 != value))
				{
					this.SendPropertyChanging();
					this._bankAddR1 = value;
					this.SendPropertyChanged("BankAddR1");
				}
			}
		}
		
		[Column(Storage="_bankAddR2", Name="bank_addr2", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BankAddR2
		{
			get
			{
				return this._bankAddR2;
			}
			set
			{
				if ((this._bankAddR2 != value))
				{
					this.SendPropertyChanging();
					this._bankAddR2 = value;
					this.SendPropertyChanged("BankAddR2");
				}
			}
		}
		
		[Column(Storage="_bankAddR3", Name="bank_addr3", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BankAddR3
		{
			get
			{
				return this._bankAddR3;
			}
			set
			{
				if ((this._bankAddR3 != value))
				{
					this.SendPropertyChanging();
					this._bankAddR3 = value;
					this.SendPropertyChanged("BankAddR3");
				}
			}
		}
		
		[Column(Storage="_bankAddR4", Name="bank_addr4", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BankAddR4
		{
			get
			{
				return this._bankAddR4;
			}
			set
			{
				if ((this._bankAddR4 != value))
				{
					this.SendPropertyChanging();
					this._bankAddR4 = value;
					this.SendPropertyChanged("BankAddR4");
				}
			}
		}
		
		/// <summary>
		/// For nullable int the != operator is lifted: null against null counts as equal and no
		/// event fires, while null against 0 counts as different, so clearing a value of 0 to null
		/// still raises both events.
		/// </summary>
		[Column(Storage="_bankCode", Name="bank_code", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> BankCode
		{
			get
			{
				return this._bankCode;
			}
			set
			{
				if ((this._bankCode != value))
				{
					this.SendPropertyChanging();
					this._bankCode = value;
					this.SendPropertyChanged("BankCode");
				}
			}
		}
		
		[Column(Storage="_bankIid", Name="bank_iid", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BankIID
		{
			get
			{
				return this._bankIid;
			}
			set
			{
				if ((this._bankIid != value))
				{
					this.SendPropertyChanging();
					this._bankIid = value;
					this.SendPropertyChanged("BankIID");
				}
			}
		}
		
		[Column(Storage="_beSriD", Name="besrid", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BeSriD
		{
			get
			{
				return this._beSriD;
			}
			set
			{
				if ((this._beSriD != value))
				{
					this.SendPropertyChanging();
					this._beSriD = value;
					this.SendPropertyChanged("BeSriD");
				}
			}
		}
		
		[Column(Storage="_billerID", Name="biller_id", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string BillerID
		{
			get
			{
				return this._billerID;
			}
			set
			{
				if ((this._billerID != value))
				{
					this.SendPropertyChanging();
					this._billerID = value;
					this.SendPropertyChanged("BillerID");
				}
			}
		}
		
		[Column(Storage="_branch", Name="branch", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Branch
		{
			get
			{
				return this._branch;
			}
			set
			{
				if ((this._branch != value))
				{
					this.SendPropertyChanging();
					this._branch = value;
					this.SendPropertyChanged("Branch");
				}
			}
		}
		
		[Column(Storage="_code", Name="code", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Code
		{
			get
			{
				return this._code;
			}
			set
			{
				if ((this._code != value))
				{
					this.SendPropertyChanging();
					this._code = value;
					this.SendPropertyChanged("Code");
				}
			}
		}
		
		[Column(Storage="_currency", Name="currency", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Currency
		{
			get
			{
				return this._currency;
			}
			set
			{
				if ((this._currency != value))
				{
					this.SendPropertyChanging();
					this._currency = value;
					this.SendPropertyChanged("Currency");
				}
			}
		}
		
		[Column(Storage="_esRaCcountBank", Name="esr_account_bank", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string EsRAccountBank
		{
			get
			{
				return this._esRaCcountBank;
			}
			set
			{
				if ((this._esRaCcountBank != value))
				{
					this.SendPropertyChanging();
					this._esRaCcountBank = value;
					this.SendPropertyChanged("EsRAccountBank");
				}
			}
		}
		
		[Column(Storage="_esRtyp", Name="esr_typ", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> EsRTYP
		{
			get
			{
				return this._esRtyp;
			}
			set
			{
				if ((this._esRtyp != value))
				{
					this.SendPropertyChanging();
					this._esRtyp = value;
					this.SendPropertyChanged("EsRTYP");
				}
			}
		}
		
		[Column(Storage="_inStItUt", Name="institut", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string InSTitUt
		{
			get
			{
				return this._inStItUt;
			}
			set
			{
				if ((this._inStItUt != value))
				{
					this.SendPropertyChanging();
					this._inStItUt = value;
					this.SendPropertyChanged("InSTitUt");
				}
			}
		}
		
		[Column(Storage="_ipICharge", Name="ipi_charge", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> IPiCharge
		{
			get
			{
				return this._ipICharge;
			}
			set
			{
				if ((this._ipICharge != value))
				{
					this.SendPropertyChanging();
					this._ipICharge = value;
					this.SendPropertyChanged("IPiCharge");
				}
			}
		}
		
		[Column(Storage="_name", Name="name", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((this._name != value))
				{
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[Column(Storage="_nextRnr", Name="nextr_nr", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string NextRNR
		{
			get
			{
				return this._nextRnr;
			}
			set
			{
				if ((this._nextRnr != value))
				{
					this.SendPropertyChanging();
					this._nextRnr = value;
					this.SendPropertyChanged("NextRNR");
				}
			}
		}
		
		[Column(Storage="_releaseCode", Name="release_code", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ReleaseCode
		{
			get
			{
				return this._releaseCode;
			}
			set
			{
				if ((this._releaseCode != value))
				{
					this.SendPropertyChanging();
					this._releaseCode = value;
					this.SendPropertyChanged("ReleaseCode");
				}
			}
		}
		
		/// <summary>
		/// The only member marked as primary key and database-generated, so LINQ to SQL uses RowID
		/// to identify the row on update and delete and leaves its value to the database on insert;
		/// with AutoSync.Never the generated number is not copied back into the object after the
		/// insert, so RowID keeps its in-memory value until the row is loaded again.
		/// </summary>
		[Column(Storage="_rowID", Name="row_id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> RowID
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
		
		[Column(Storage="_senderAddR1", Name="sender_addr1", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderAddR1
		{
			get
			{
				return this._senderAddR1;
			}
			set
			{
				if ((this._senderAddR1 != value))
				{
					this.SendPropertyChanging();
					this._senderAddR1 = value;
					this.SendPropertyChanged("SenderAddR1");
				}
			}
		}
		
		[Column(Storage="_senderAddR2", Name="sender_addr2", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderAddR2
		{
			get
			{
				return this._senderAddR2;
			}
			set
			{
				if ((this._senderAddR2 != value))
				{
					this.SendPropertyChanging();
					this._senderAddR2 = value;
					this.SendPropertyChanged("SenderAddR2");
				}
			}
		}
		
		[Column(Storage="_senderAddR3", Name="sender_addr3", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderAddR3
		{
			get
			{
				return this._senderAddR3;
			}
			set
			{
				if ((this._senderAddR3 != value))
				{
					this.SendPropertyChanging();
					this._senderAddR3 = value;
					this.SendPropertyChanged("SenderAddR3");
				}
			}
		}
		
		[Column(Storage="_senderAddR4", Name="sender_addr4", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderAddR4
		{
			get
			{
				return this._senderAddR4;
			}
			set
			{
				if ((this._senderAddR4 != value))
				{
					this.SendPropertyChanging();
					this._senderAddR4 = value;
					this.SendPropertyChanged("SenderAddR4");
				}
			}
		}
		
		[Column(Storage="_senderFacsimile", Name="sender_facsimile", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderFacsimile
		{
			get
			{
				return this._senderFacsimile;
			}
			set
			{
				if ((this._senderFacsimile != value))
				{
					this.SendPropertyChanging();
					this._senderFacsimile = value;
					this.SendPropertyChanged("SenderFacsimile");
				}
			}
		}
		
		[Column(Storage="_senderPhone", Name="sender_phone", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SenderPhone
		{
			get
			{
				return this._senderPhone;
			}
			set
			{
				if ((this._senderPhone != value))
				{
					this.SendPropertyChanging();
					this._senderPhone = value;
					this.SendPropertyChanged("SenderPhone");
				}
			}
		}
		
		[Column(Storage="_verIAddR1", Name="veri_addr1", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VERiAddR1
		{
			get
			{
				return this._verIAddR1;
			}
			set
			{
				if ((this._verIAddR1 != value))
				{
					this.SendPropertyChanging();
					this._verIAddR1 = value;
					this.SendPropertyChanged("VERiAddR1");
				}
			}
		}
		
		[Column(Storage="_verIAddR2", Name="veri_addr2", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VERiAddR2
		{
			get
			{
				return this._verIAddR2;
			}
			set
			{
				if ((this._verIAddR2 != value))
				{
					this.SendPropertyChanging();
					this._verIAddR2 = value;
					this.SendPropertyChanged("VERiAddR2");
				}
			}
		}
		
		[Column(Storage="_verIAddR3", Name="veri_addr3", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VERiAddR3
		{
			get
			{
				return this._verIAddR3;
			}
			set
			{
				if ((this._verIAddR3 != value))
				{
					this.SendPropertyChanging();
					this._verIAddR3 = value;
					this.SendPropertyChanged("VERiAddR3");
				}
			}
		}
		
		/// <summary>
		/// The last of the four veri_addr columns; like the bank and sender address groups, each
		/// line is its own string property and no code here combines or validates them together.
		/// </summary>
		[Column(Storage="_verIAddR4", Name="veri_addr4", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VERiAddR4
		{
			get
			{
				return this._verIAddR4;
			}
			set
			{
				if ((this._verIAddR4 != value))
				{
					this.SendPropertyChanging();
					this._verIAddR4 = value;
					this.SendPropertyChanged("VERiAddR4");
				}
			}
		}
		
		/// <summary>
		/// Listeners get one notice per real change, always before the write; with no subscribers
		/// the setter just assigns the field.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after the write with the property's own name, so a listener here can read the new
		/// value from the sender.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Checks for subscribers first because invoking a null event field would throw
		/// NullReferenceException; being protected virtual, a subclass can override it to add or
		/// suppress notification.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh PropertyChangedEventArgs per call, unlike the changing side, because
		/// each event must carry the name of the property that changed; the null check likewise
		/// skips the call when nothing is subscribed.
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
