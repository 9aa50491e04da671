/*
 * Maps a SQLite database to objects through DbLinq: Main is the data context, and each entity
 * class mirrors one table. Every Main constructor forwards its arguments to the base DataContext
 * and then calls the OnCreated hook. Each table property returns GetTable<T> for its entity type.
 * Entity properties read and write private fields named by the Storage value of their Column
 * attribute, and raise change notifications around each write. FGSelteDorAccounting also holds an
 * association to FGSelteDorManDatOr that keeps the owner's collection and the foreign-key field in
 * step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using DbLinq;
using DbLinq.Sqlite;


namespace ZalmeRo.Brokers.LinqToSQLite
{
    	public partial class Main : DbLinq.Data.Linq.DataContext
	{
		/// <summary>
		/// Partial hook with no body in this part; every constructor calls it last, and if no other
		/// part of the class implements it the call does nothing.
		/// </summary>
		partial void OnCreated();
		                	
		/// <summary>
		/// Initializes a new instance of the <see cref="Main"/> class.
		/// </summary>
		/// <param name='connection'>
		/// Connection.
		/// </param>
		public Main(IDbConnection connection) : 
				base(connection, new SqliteVendor())
		{
			// This overload always pairs the connection with a new SqliteVendor, so generated SQL
			// uses the SQLite dialect; use the IVendor overload to choose another one.
			this.OnCreated();
		}
		                	
		/// <summary>
		/// Initializes a new instance of the <see cref="Main"/> class.
		/// </summary>
		/// <param name='connection'>
		/// Connection.
		/// </param>
		/// <param name='sqlDialect'>
		/// SQL dialect.
		/// </param>
		public Main(IDbConnection connection, IVendor sqlDialect) : 
				base(connection, sqlDialect)
		{
			// The caller supplies the dialect, so the same context can run against any vendor
			// DbLinq supports.
			this.OnCreated();
		}
		                	
		/// <summary>
		/// Initializes a new instance of the <see cref="Main"/> class.
		/// </summary>
		/// <param name='connection'>
		/// Connection.
		/// </param>
		/// <param name='mappingSource'>
		/// Mapping source.
		/// </param>
		/// <param name='sqlDialect'>
		/// SQL dialect.
		/// </param>
		public Main(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) : 
				base(connection, mappingSource, sqlDialect)
		{
			// The caller supplies both the mapping source and the dialect; nothing is defaulted
			// here.
			this.OnCreated();
		}
        	/// <summary>
        	/// No vendor is passed, so which dialect is used is left to the base constructor
        	/// working from the connection string.
        	/// </summary>
        	public Main(string connectionString) : 
				base(connectionString)
		{
			this.OnCreated();
		}
		
        /// <summary>
        /// Takes a connection string plus an explicit mapping source; the dialect is again left to
        /// the base.
        /// </summary>
        public Main(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}
		
        /// <summary>
        /// Takes an open connection and a mapping source but no vendor, unlike the
        /// SQLite-defaulting overload above.
        /// </summary>
        public Main(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			this.OnCreated();
		}
		
		/// <summary>
		/// Calls GetTable on every access instead of caching a field; the table name comes from the
		/// Table attribute on the entity class.
		/// </summary>
		public DbLinq.Data.Linq.Table<Audit> Audit
		{
			get
			{
				return base.GetTable<Audit>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorAccounting> FGSelteDorAccounting
		{
			get
			{
				return base.GetTable<FGSelteDorAccounting>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorClientApp> FGSelteDorClientApp
		{
			get
			{
				return base.GetTable<FGSelteDorClientApp>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorClientAppStatus> FGSelteDorClientAppStatus
		{
			get
			{
				return base.GetTable<FGSelteDorClientAppStatus>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorClub> FGSelteDorClub
		{
			get
			{
				return base.GetTable<FGSelteDorClub>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorClubAddress> FGSelteDorClubAddress
		{
			get
			{
				return base.GetTable<FGSelteDorClubAddress>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorClubContact> FGSelteDorClubContact
		{
			get
			{
				return base.GetTable<FGSelteDorClubContact>();
			}
		}
		
		/// <summary>
		/// Same pattern for the link table between clubs and FGSelteDorManDatOr rows.
		/// </summary>
		public DbLinq.Data.Linq.Table<FGSelteDorClubManDatOrLink> FGSelteDorClubManDatOrLink
		{
			get
			{
				return base.GetTable<FGSelteDorClubManDatOrLink>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorCountry> FGSelteDorCountry
		{
			get
			{
				return base.GetTable<FGSelteDorCountry>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorManDatOr> FGSelteDorManDatOr
		{
			get
			{
				return base.GetTable<FGSelteDorManDatOr>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorMeta> FGSelteDorMeta
		{
			get
			{
				return base.GetTable<FGSelteDorMeta>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorMigration> FGSelteDorMigration
		{
			get
			{
				return base.GetTable<FGSelteDorMigration>();
			}
		}
		
		public DbLinq.Data.Linq.Table<FGSelteDorOccupation> FGSelteDorOccupation
		{
			get
			{
				// Last table property; each new entity class needs a matching property added here.
				return base.GetTable<FGSelteDorOccupation>();
			}
		}
		
    
}


[Table(Name="main.audit")]
	public partial class  Audit : INotifyPropertyChanging, INotifyPropertyChanged
	{
				
		/// <summary>
		/// Runs the partial OnCreated hook so another part of the class can set defaults before any
		/// property is read.
		/// </summary>
		public Audit()
		{
			OnCreated();
		}
				
		/// <summary>
		/// Backs ID; the column is database-generated, so a new row keeps 0 here until the database
		/// assigns the key.
		/// </summary>
		private int _id;
						
		private string _level;
						
		private System.Nullable<int> _logger;
						
		private string _message;
						
		private string _stackTrace;
						
		/// <summary>
		/// Stored as TEXT rather than a DateTime, and the column is marked not nullable, so callers
		/// must format and parse the value themselves.
		/// </summary>
		private string _timestamp;
						
		private string _user;
				
		#region Extensibility Method Definitions
		partial void OnCreated();
    	#endregion

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangingEventHandler e = this.PropertyChanging;
            if (e != null) 
			{
                // Passes the shared empty-name args, so listeners learn only that some property is
                // about to change, not which one.
                e(this, Audit.emptyChangingEventArgs);
            }
        }		

		protected virtual void SendPropertyChanged( String propertyName )
		{
			// Unlike the changing event, this builds new args carrying the real property name on
			// each call.
			PropertyChangedEventHandler e = PropertyChanged;
			if( e != null )
				e( this, new PropertyChangedEventArgs( propertyName ));
		}
		
		/// <summary>
		/// One static instance per entity type, reused for every PropertyChanging raise to avoid an
		/// allocation per write.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

						
				/// <summary>
				/// AutoSync=Never tells the mapping not to refresh this value from the database
				/// after insert or update.
				/// </summary>
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_id", Name="id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]

		public int ID
		{
			get
			{
				return this._id;
			}
			set 
			{
							
				// Writing the value it already holds raises no events and leaves the field
				// untouched.
				if ((this._id != value))
				{


					// Changing is raised before the field is overwritten, so a listener can still
					// read the old value.
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_level", Name="level", DbType="TEXT", AutoSync=AutoSync.Never)]

		public string Level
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

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_logger", Name="logger", DbType="INTEGER", AutoSync=AutoSync.Never)]

		public System.Nullable<int> Logger
		{
			get
			{
				return this._logger;
			}
			set 
			{
							
				// Nullable comparison: null to null counts as equal and raises nothing, while null
				// to 0 counts as a change.
				if ((this._logger != value))
				{


					this.SendPropertyChanging();
					this._logger = value;
					this.SendPropertyChanged("Logger");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_message", Name="message", DbType="TEXT", AutoSync=AutoSync.Never)]

		public string Message
		{
			get
			{
				return this._message;
			}
			set 
			{
							
				// String != compares contents, so assigning an equal string in a new instance does
				// not fire events.
				if ((this._message != value))
				{


					this.SendPropertyChanging();
					this._message = value;
					this.SendPropertyChanged("Message");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_stackTrace", Name="stacktrace", DbType="TEXT", AutoSync=AutoSync.Never)]

		public string StackTrace
		{
			get
			{
				return this._stackTrace;
			}
			set 
			{
							
				if ((this._stackTrace != value))
				{


					this.SendPropertyChanging();
					this._stackTrace = value;
					this.SendPropertyChanged("StackTrace");
				}
			}
		}

						
				/// <summary>
				/// Unlike the other columns, this column name is capitalised, and the mapping
				/// relies on that exact spelling.
				/// </summary>
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_timestamp", Name="Timestamp", DbType="TEXT", AutoSync=AutoSync.Never, CanBeNull=false)]

		public string Timestamp
		{
			get
			{
				return this._timestamp;
			}
			set 
			{
							
				if ((this._timestamp != value))
				{


					this.SendPropertyChanging();
					this._timestamp = value;
					this.SendPropertyChanged("Timestamp");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_user", Name="user", DbType="TEXT", AutoSync=AutoSync.Never)]

		public string User
		{
			get
			{
				return this._user;
			}
			set 
			{
							
				if ((this._user != value))
				{


					this.SendPropertyChanging();
					this._user = value;
					this.SendPropertyChanged("User");
				}
			}
		}

				
	}
	
	
	[Table(Name="main.fg_seltedor_accounting")]
	public partial class  FGSelteDorAccounting : INotifyPropertyChanging, INotifyPropertyChanged
	{
				
		public FGSelteDorAccounting()
		{
			// Same creation hook as in Audit, declared separately for this class.
			OnCreated();
		}
				
		private System.Nullable<int> _clubID;
						
		private string _cmAcCoUtingID;
						
		private string _earliestFiscalYear;
						
		private int _id;
						
		private System.Nullable<int> _manDatOrID;
						
		private string _title;
		/// <summary>
		/// Holds the loaded owning FGSelteDorManDatOr; the association property below reads and
		/// writes its Entity.
		/// </summary>
		private EntityRef<FGSelteDorManDatOr> _fgcRLxmAnDatOr;
				
		#region Extensibility Method Definitions
		partial void OnCreated();
    	#endregion

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler e = this.PropertyChanging;
            if (e != null) 
			{
                e(this, FGSelteDorAccounting.emptyChangingEventArgs);
            }
        }		

		protected virtual void SendPropertyChanged( String propertyName )
		{
			PropertyChangedEventHandler e = PropertyChanged;
			if( e != null )
				e( this, new PropertyChangedEventArgs( propertyName ));
		}
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_clubID", Name="club_id", DbType="integer", AutoSync=AutoSync.Never)]

		public System.Nullable<int> ClubID
		{
			get
			{
				return this._clubID;
			}
			set 
			{
							
				if ((this._clubID != value))
				{


					this.SendPropertyChanging();
					this._clubID = value;
					this.SendPropertyChanged("ClubID");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_cmAcCoUtingID", Name="cm_accouting_id", DbType="varchar(100)", AutoSync=AutoSync.Never, CanBeNull=false)]

		public string CmAcCOutingID
		{
			get
			{
				return this._cmAcCoUtingID;
			}
			set 
			{
							
				if ((this._cmAcCoUtingID != value))
				{


					this.SendPropertyChanging();
					this._cmAcCoUtingID = value;
					this.SendPropertyChanged("CmAcCOutingID");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_earliestFiscalYear", Name="earliest_fiscalyear", DbType="varchar(50)", AutoSync=AutoSync.Never, CanBeNull=false)]

		public string EarliestFiscalYear
		{
			get
			{
				return this._earliestFiscalYear;
			}
			set 
			{
							
				if ((this._earliestFiscalYear != value))
				{


					this.SendPropertyChanging();
					this._earliestFiscalYear = value;
					this.SendPropertyChanged("EarliestFiscalYear");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]

		public int ID
		{
			get
			{
				return this._id;
			}
			set 
			{
							
				if ((this._id != value))
				{


					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}

						
				/// <summary>
				/// Setting ManDatOrID directly changes only the field; the FGSelteDorManDatOr
				/// reference and the owner's collection are left as they were.
				/// </summary>
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_manDatOrID", Name="mandator_id", DbType="integer", AutoSync=AutoSync.Never)]

		public System.Nullable<int> ManDatOrID
		{
			get
			{
				return this._manDatOrID;
			}
			set 
			{
							
				if ((this._manDatOrID != value))
				{


					this.SendPropertyChanging();
					this._manDatOrID = value;
					this.SendPropertyChanged("ManDatOrID");
				}
			}
		}

						
				[System.Diagnostics.DebuggerNonUserCode()]
		[Column(Storage="_title", Name="title", DbType="varchar(255)", AutoSync=AutoSync.Never, CanBeNull=false)]

		public string Title
		{
			get
			{
				return this._title;
			}
			set 
			{
							
				if ((this._title != value))
				{


					this.SendPropertyChanging();
					this._title = value;
					this.SendPropertyChanged("Title");
				}
			}
		}
				/// <summary>
				/// Two-way link to the owning FGSelteDorManDatOr through ManDatOrID. Setting it keeps
				/// both sides in step: the record leaves the old owner's FGSelteDorAccounting
				/// collection, joins the new one, and ManDatOrID is rewritten to match.
				/// </summary>
				[Association(Name="fk_fg_seltedor_accounting_0", Storage="_fgcRLxmAnDatOr", ThisKey="ManDatOrID", OtherKey="ID", IsForeignKey=true)]

		[System.Diagnostics.DebuggerNonUserCode()]
		public FGSelteDorManDatOr FGSelteDorManDatOr
		{
			get
			{
				return this._fgcRLxmAnDatOr.Entity;
			}
			set
			{
				// Reference comparison, so assigning the same owner object again does nothing.
				if ((this._fgcRLxmAnDatOr.Entity != value))
				{
					if ((this._fgcRLxmAnDatOr.Entity != null))
					{
						FGSelteDorManDatOr previousValue = this._fgcRLxmAnDatOr.Entity;
						// The reference is cleared before Remove is called, so during the removal
						// this record no longer points at its previous owner.
						this._fgcRLxmAnDatOr.Entity = null;
						previousValue.FGSelteDorAccounting.Remove(this);
					}
					this._fgcRLxmAnDatOr.Entity = value;
					if ((value != null))
					{
						// Example: moving from owner ID 3 to owner ID 7 removes this record from
						// owner 3's collection, adds it to owner 7's, and sets _manDatOrID to 7.
						value.FGSelteDorAccounting.Add(this);
						// The field is written directly, so no PropertyChanging or PropertyChanged
						// event is raised for ManDatOrID or for the association.
						this._manDatOrID = value.ID;
					}
					else
					{
						// Assigning null detaches the record and resets the foreign key to null.
						this._manDatOrID = default(Nullable<int>);
					}
				}
			}
		}
				
	}
}
