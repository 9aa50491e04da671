/*
 * Maps rows of main.MemberTypeSTV to objects for LINQ to SQL, following the same
 * change-notification pattern: each column setter ignores equal values, raises PropertyChanging
 * before writing its field and PropertyChanged with the column name after. The mixed-case
 * properties at the end are unmapped aliases that pass values through unchanged, reading the
 * fields directly and writing through the column setters so the events still fire. Here ZUSATZ is
 * a text column and BEITRAG a nullable decimal, so none of the aliases convert types or replace
 * null.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.MemberTypeSTV")]
	public class MemberTypeSTV : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by all instances; the empty property name means PropertyChanging listeners are
		/// not told which property changes.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		private System.Nullable<int> _dsn;
		
		private string _kategorie;
		
		/// <summary>
		/// ZUSATZ is a TEXT column in this table, held as a string.
		/// </summary>
		private string _zusatz;
		
		private string _riege;
		
		/// <summary>
		/// A nullable decimal keeps the DECIMAL column exact, and null stays distinct from 0.
		/// </summary>
		private System.Nullable<decimal> _beitrag;
		
		private string _konto;
		
		private string _kstcode;
		
		public MemberTypeSTV()
		{
		}
		
		/// <summary>
		/// Database-generated primary key; with AutoSync.Never the value produced on insert is not
		/// copied back here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsn", Name="DSN", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> DSN
		{
			get
			{
				return this._dsn;
			}
			set
			{
				if ((this._dsn != value))
				{
					this.SendPropertyChanging();
					this._dsn = value;
					this.SendPropertyChanged("DSN");
				}
			}
		}
		
		/// <summary>
		/// Storage lets LINQ to SQL fill _kategorie directly when loading, so materialising a row
		/// raises no change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kategorie", Name="KATEGORIE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string KATEGORIE
		{
			get
			{
				return this._kategorie;
			}
			set
			{
				if ((this._kategorie != value))
				{
					this.SendPropertyChanging();
					this._kategorie = value;
					this.SendPropertyChanged("KATEGORIE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zusatz", Name="ZUSATZ", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ZUSATZ
		{
			get
			{
				return this._zusatz;
			}
			set
			{
				if ((this._zusatz != value))
				{
					this.SendPropertyChanging();
					this._zusatz = value;
					this.SendPropertyChanged("ZUSATZ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_riege", Name="RIEGE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RIEGE
		{
			get
			{
				return this._riege;
			}
			set
			{
				if ((this._riege != value))
				{
					this.SendPropertyChanging();
					this._riege = value;
					this.SendPropertyChanged("RIEGE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_beitrag", Name="BEITRAG", DbType="DECIMAL", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<decimal> BEITRAG
		{
			get
			{
				return this._beitrag;
			}
			set
			{
				// Decimal equality ignores trailing zeros, so assigning 1.00m when 1.0m is stored
				// raises nothing and keeps 1.0m with its original scale.
				if ((this._beitrag != value))
				{
					this.SendPropertyChanging();
					this._beitrag = value;
					this.SendPropertyChanged("BEITRAG");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_konto", Name="KONTO", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string KONTO
		{
			get
			{
				return this._konto;
			}
			set
			{
				if ((this._konto != value))
				{
					this.SendPropertyChanging();
					this._konto = value;
					this.SendPropertyChanged("KONTO");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kstcode", Name="KSTCODE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string KSTCODE
		{
			get
			{
				return this._kstcode;
			}
			set
			{
				if ((this._kstcode != value))
				{
					this.SendPropertyChanging();
					this._kstcode = value;
					this.SendPropertyChanged("KSTCODE");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Taking a local copy first keeps a handler removed on another thread after the check
			// from causing a null invocation.
			PropertyChangingEventHandler handler = this.PropertyChanging;
			if ((handler != null))
			{
				handler(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if ((handler != null))
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Not mapped; writes go through KATEGORIE so the equality check and events apply to alias
		/// writes too.
		/// </summary>
		public string Kategorie
		{
			get
			{ 
				return _kategorie;
			}
			set
			{ 
				KATEGORIE = value;
			}
		}

		public string Zusatz
		{
			get
			{ 
				return _zusatz;
			}
			set
			{ 
				ZUSATZ = value;
			}
		}

		public string Riege
		{
			get
			{ 
				return _riege;
			}
			set
			{ 
				RIEGE = value;
			}
		}

		/// <summary>
		/// Passes null through in both directions, so an empty BEITRAG column stays null instead of
		/// reading as 0.
		/// </summary>
		public decimal? Beitrag
		{
			get
			{ 
				return _beitrag;
			}
			set
			{ 
				BEITRAG = value;
			}
		}

		public string Konto
		{
			get
			{ 
				return _konto;
			}
			set
			{ 
				KONTO = value;
			}
		}

		public string Kstcode
		{
			get
			{ 
				return _kstcode;
			}
			set
			{ 
				KSTCODE = value;
			}
		}
	}
}
