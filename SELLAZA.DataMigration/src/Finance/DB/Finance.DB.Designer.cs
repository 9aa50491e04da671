using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
namespace SELLAZA.DataMigration.Finance.DB
{
	public partial class Main : DbLinq.Data.Linq.DataContext
	{
		#region Construction

		public Main(string connectionString) : base(connectionString)
		{
		}

		public Main(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : base(connection, mappingSource)
		{
		}

		public Main(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
            base(connection, mappingSource)
		{
		}

		public Table<FGSelteDorChartOfAccount> FGSelteDorChartOfAccount
		{
			get
			{
				return this.GetTable<FGSelteDorChartOfAccount>();
			}
		}

		public Table<FGSelteDorFinancialInstitution> FGSelteDorFinancialInstitution
		{
			get
			{
				return this.GetTable<FGSelteDorFinancialInstitution>();
			}
		}

		public Table<FGSelteDorFiscalYear> FGSelteDorFiscalYear
		{
			get
			{
				return this.GetTable<FGSelteDorFiscalYear>();
			}
		}

		public Table<FGSelteDorFiscalYearAccount> FGSelteDorFiscalYearAccount
		{
			get
			{
				return this.GetTable<FGSelteDorFiscalYearAccount>();
			}
		}

		public Table<FGSelteDorInvoice> FGSelteDorInvoice
		{
			get
			{
				return this.GetTable<FGSelteDorInvoice>();
			}
		}

		public Table<FGSelteDorInvoiceDun> FGSelteDorInvoiceDun
		{
			get
			{
				return this.GetTable<FGSelteDorInvoiceDun>();
			}
		}

		public Table<FGSelteDorInvoiceItems> FGSelteDorInvoiceItems
		{
			get
			{
				return this.GetTable<FGSelteDorInvoiceItems>();
			}
		}

		public Table<FGSelteDorJournal> FGSelteDorJournal
		{
			get
			{
				return this.GetTable<FGSelteDorJournal>();
			}
		}

		public Table<FGSelteDorUnassignedPayM> FGSelteDorUnassignedPayM
		{
			get
			{
				return this.GetTable<FGSelteDorUnassignedPayM>();
			}
		}
		#endregion
	}
    #region Naive DbVendor connection constructor
    public partial class Main : DbLinq.Data.Linq.DataContext
    {
        public Main(System.Data.IDbConnection connection) :
            base(connection, new DbLinq.Sqlite.SqliteVendor())
        {
        }

        public Main(System.Data.IDbConnection connection, IVendor sqlDialect) :
            base(connection, sqlDialect)
        {
        }

        public Main(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource, IVendor sqlDialect) :
            base(connection, mappingSource, sqlDialect)
        {
        }
    }
    #endregion
    #region Start @ FGSelteDorChartOfAccount

    [Table(Name = "main.fg_seltedor_chartofaccount")]
    public partial class FGSelteDorChartOfAccount : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public FGSelteDorChartOfAccount()
        {
        }

        private string _accountName;

        private string _accountNumber;

        private int? _isCapitalAccount;

        private int? _level;

        private int? _rowID;

        private int? _state;

        private int? _type;

        #region Table Mapping

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_accountName", Name = "account_name", DbType =
            "TEXT", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AccountName
        {
            get
            {
                return this._accountName;
            }
            set
            {
                if ((this._accountName != value))
                {
                    this.SendPropertyChanging();
                    this._accountName = value;
                    this.SendPropertyChanged("AccountName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_accountNumber", Name = "account_number", DbType =
            "TEXT", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AccountNumber
        {
            get
            {
                return this._accountNumber;
            }
            set
            {
                if ((this._accountNumber != value))
                {
                    this.SendPropertyChanging();
                    this._accountNumber = value;
                    this.SendPropertyChanged("AccountNumber");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_isCapitalAccount", Name = "is_capitalaccount", DbType =
            "INTEGER", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? IsCapitalAccount
        {
            get
            {
                return this._isCapitalAccount;
            }
            set
            {
                if ((this._isCapitalAccount != value))
                {
                    this.SendPropertyChanging();
                    this._isCapitalAccount = value;
                    this.SendPropertyChanged("IsCapitalAccount");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_level", Name = "level", DbType =
            "INTEGER", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? Level
        {
            get
            {
                return this._level;
            }
            set
            {
                if ((this._level != value))
                {
                    this.SendPropertyChanging();
                    this._level = value;
                    this.SendPropertyChanged("Level");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_rowID", Name = "row_id", DbType =
            "INTEGER", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_state", Name = "state", DbType =
            "INTEGER", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? State
        {
            get
            {
                return this._state;
            }
            set
            {
                if ((this._state != value))
                {
                    this.SendPropertyChanging();
                    this._state = value;
                    this.SendPropertyChanged("State");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_type", Name = "type", DbType =
            "INTEGER", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? Type
        {
            get
            {
                return this._type;
            }
            set
            {
                if ((this._type != value))
                {
                    this.SendPropertyChanging();
                    this._type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanging, INotifyPropertyChanged

        #region INotifyPropertyChanging members

        public event PropertyChangingEventHandler PropertyChanging;
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        #endregion
        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        #endregion
        #endregion // INotifyPropertyChanging, INotifyPropertyChanged
    }
    #endregion
}
