/*
 * Maps rows of main.Options to objects for LINQ to SQL, raising PropertyChanging before and
 * PropertyChanged after each real change to a column property. DSN is the database-generated key,
 * Id a non-null text column, and INDEX, TEXT and TYP the remaining columns. The Index, Text and
 * Type aliases are not mapped; they read the fields directly, write through the column setters so
 * events still fire, and keep nulls as null.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.Options")]
	public class Options : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance; it names no property, so PropertyChanging does not say which
		/// property will change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		private System.Nullable<int> _dsn;
		
		private string _id;
		
		private System.Nullable<int> _index;
		
		private string _text;
		
		private System.Nullable<int> _typ;
		
		public Options()
		{
		}
		
		/// <summary>
		/// AutoSync.Never means the key the database generates on insert is not copied back into
		/// DSN.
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
		/// CanBeNull=false declares the Id column non-null to LINQ to SQL, though the property
		/// itself accepts null.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_index", Name="INDEX", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> INDEX
		{
			get
			{
				return this._index;
			}
			set
			{
				// Lifted comparison treats null and 0 as different, so replacing null with 0
				// raises both events.
				if ((this._index != value))
				{
					this.SendPropertyChanging();
					this._index = value;
					this.SendPropertyChanged("INDEX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_text", Name="TEXT", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string TEXT
		{
			get
			{
				return this._text;
			}
			set
			{
				if ((this._text != value))
				{
					this.SendPropertyChanging();
					this._text = value;
					this.SendPropertyChanged("TEXT");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typ", Name="TYP", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> TYP
		{
			get
			{
				return this._typ;
			}
			set
			{
				if ((this._typ != value))
				{
					this.SendPropertyChanging();
					this._typ = value;
					this.SendPropertyChanged("TYP");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Copying the delegate first keeps a handler removed on another thread between the
			// check and the call from causing a null invocation.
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

		public int? Index
		{
			get
			{ 
				return _index;
			}
			set
			{ 
				INDEX = value;
			}
		}

		public string Text
		{
			get
			{ 
				return _text;
			}
			set
			{ 
				TEXT = value;
			}
		}

		/// <summary>
		/// Inside this class the simple name Type refers to this property, so code added here that
		/// needs System.Type must write it out in full.
		/// </summary>
		public int? Type
		{
			get
			{ 
				return _typ;
			}
			set
			{ 
				TYP = value;
			}
		}
	}
}
