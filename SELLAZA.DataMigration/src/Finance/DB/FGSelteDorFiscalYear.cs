/*
 * Maps one row of the main.fg_seltedor_fiscalyear table to a LINQ to SQL entity, following the
 * same pattern as the financial institution mapping: private fields named as Column storage,
 * setters that raise PropertyChanging before and PropertyChanged after a real change, and a
 * database-generated row_id key.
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
	[Table(Name="main.fg_seltedor_fiscalyear")]
	public class FGSelteDorFiscalYear: INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private string _dbName;
		private string _description;
		/// <summary>
		/// IsClosed comes from an INTEGER column mapped to nullable int rather than bool, so any
		/// value the database holds, including NULL, comes through unchanged; this class does not
		/// interpret it as a flag.
		/// </summary>
		private System.Nullable<int> _isClosed;
		private string _periodEnd;
		private string _periodStart;
		private System.Nullable<int> _rowID;
		private System.Nullable<int> _status;
		public FGSelteDorFiscalYear()
		{
		}
		[Column(Storage="_dbName", Name="db_name", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DbName
		{
			get
			{
				return this._dbName;
			}
			set
			{
				if ((this._dbName != value))
				{
					this.SendPropertyChanging();
					this._dbName = value;
					this.SendPropertyChanged("DbName");
				}
			}
		}
		
		[Column(Storage="_description", Name="description", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[Column(Storage="_isClosed", Name="is_closed", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> IsClosed
		{
			get
			{
				return this._isClosed;
			}
			set
			{
				if ((this._isClosed != value))
				{
					this.SendPropertyChanging();
					this._isClosed = value;
					this.SendPropertyChanged("IsClosed");
				}
			}
		}
		
		/// <summary>
		/// period_end and period_start are TEXT columns held as strings, so no date parsing,
		/// validation or start-before-end check happens here; comparing them as strings orders them
		/// character by character, not as dates.
		/// </summary>
		[Column(Storage="_periodEnd", Name="period_end", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PeriodEnd
		{
			get
			{
				return this._periodEnd;
			}
			set
			{
				if ((this._periodEnd != value))
				{
					this.SendPropertyChanging();
					this._periodEnd = value;
					this.SendPropertyChanged("PeriodEnd");
				}
			}
		}
		
		[Column(Storage="_periodStart", Name="period_start", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PeriodStart
		{
			get
			{
				return this._periodStart;
			}
			set
			{
				if ((this._periodStart != value))
				{
					this.SendPropertyChanging();
					this._periodStart = value;
					this.SendPropertyChanged("PeriodStart");
				}
			}
		}
		
		/// <summary>
		/// Primary key generated by the database; with AutoSync.Never it is not refreshed into this
		/// object after an insert.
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
		
		[Column(Storage="_status", Name="status", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> Status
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before each field write so a change tracker can copy the original values first;
		/// the shared empty-name args name no property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the write with the property name, not the column name; for example, setting
		/// Status from null to 2 sends "Status".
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
