/*
 * Maps rows of main.CustomerTitle to objects for LINQ to SQL and reports property writes through
 * the PropertyChanging and PropertyChanged events. Each upper-case column setter skips equal
 * values, raises PropertyChanging while the field still holds the old value, stores the new value,
 * then raises PropertyChanged with the column property's name. The mixed-case properties at the
 * end are unmapped aliases over the same fields: they read the fields directly and write through
 * the column setters, so the events fire either way.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.CustomerTitle")]
	public class CustomerTitle : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static instance is shared by every object and names no property, so PropertyChanging
		/// listeners learn that something will change but not what.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		private string _adresse;
		
		private string _anrede;
		
		private string _code;
		
		private System.Nullable<int> _dsn;
		
		private string _id;
		
		private System.Nullable<int> _sprache;
		
		private System.Nullable<int> _zusatz;

		public CustomerTitle()
		{
		}
		
		/// <summary>
		/// Storage names the backing field, so LINQ to SQL reads and fills _adresse directly when
		/// loading rows, without running this setter or raising events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adresse", Name="ADRESSE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ADRESSE
		{
			get
			{
				return this._adresse;
			}
			set
			{
				// String != compares contents, so assigning an equal string raises no events and
				// leaves the object unchanged for listeners.
				if ((this._adresse != value))
				{
					this.SendPropertyChanging();
					this._adresse = value;
					this.SendPropertyChanged("ADRESSE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_anrede", Name="ANREDE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ANREDE
		{
			get
			{
				return this._anrede;
			}
			set
			{
				if ((this._anrede != value))
				{
					this.SendPropertyChanging();
					this._anrede = value;
					this.SendPropertyChanged("ANREDE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_code", Name="CODE", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string CODE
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
					this.SendPropertyChanged("CODE");
				}
			}
		}
		
		/// <summary>
		/// DSN is the database-generated primary key; with AutoSync.Never the generated value is
		/// not copied back into this property after an insert.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="Id", DbType="TEXT", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode]
		public string Id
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
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sprache", Name="SPRACHE", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> SPRACHE
		{
			get
			{
				return this._sprache;
			}
			set
			{
				if ((this._sprache != value))
				{
					this.SendPropertyChanging();
					this._sprache = value;
					this.SendPropertyChanged("SPRACHE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zusatz", Name="ZUSATZ", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> ZUSATZ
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Copying the delegate before the null check means a handler removed on another thread
			// between the check and the call cannot cause a null invocation.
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
		/// Not mapped to a column; writes go through CODE so the equality check and both events
		/// still apply.
		/// </summary>
		public string Code
		{
			get
			{ 
				return _code;
			}
			set
			{ 
				CODE = value;
			}
		}

		public string LetterSalutation
		{
			get
			{ 
				return _anrede;
			}
			set
			{ 
				ANREDE = value;
			}
		}

		/// <summary>
		/// Convert.ToInt16 receives the boxed nullable, so a null ZUSATZ reads as 0, and a stored
		/// value outside the short range, such as 40000, throws OverflowException.
		/// </summary>
		public short Addition
		{
			get
			{ 
				return Convert.ToInt16(_zusatz);
			}
			set
			{ 
				// Widening short to int cannot fail, so writing through this alias always stores a
				// value; setting 0 replaces a null column with 0.
				ZUSATZ = (int)value;
			}
		}

		public string Salutation
		{
			get
			{ 
				return _adresse;
			}
			set
			{ 
				ADRESSE = value;
			}
		}

		public short Language
		{
			get
			{ 
				return Convert.ToInt16(_sprache);
			}
			set
			{ 
				SPRACHE = (int)value;
			}
		}
	}
}
