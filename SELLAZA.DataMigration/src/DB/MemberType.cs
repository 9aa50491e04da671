/*
 * Maps rows of main.MemberType to objects for LINQ to SQL, with each column property raising
 * PropertyChanging before and PropertyChanged after a real change of its backing field. The
 * mixed-case aliases at the end are not mapped; they read the fields directly and write through
 * the column setters. Three of them convert types on the way: the REAL amount becomes a double,
 * the integer SAMMEL column becomes a bool, and both map a null column to a default value when
 * read.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace SELLAZA.DataMigration.DB
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.MemberType")]
	public class MemberType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		private string _art;
		
		/// <summary>
		/// Holds the REAL column as a nullable float, so null stays distinct from 0 in the column
		/// property.
		/// </summary>
		private System.Nullable<float> _beitrag;
		
		private string _beschreibung;
		
		private System.Nullable<int> _dsn;
		
		private string _id;
		
		private string _konto;
		
		private string _kstcode;
		
		private System.Nullable<int> _sammel;
		
		public MemberType()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_art", Name="ART", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ART
		{
			get
			{
				return this._art;
			}
			set
			{
				if ((this._art != value))
				{
					this.SendPropertyChanging();
					this._art = value;
					this.SendPropertyChanged("ART");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_beitrag", Name="BEITRAG", DbType="REAL", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<float> BEITRAG
		{
			get
			{
				return this._beitrag;
			}
			set
			{
				// Lifted float comparison treats null and 0 as different, and since NaN != NaN is
				// true, assigning NaN raises both events every time.
				if ((this._beitrag != value))
				{
					this.SendPropertyChanging();
					this._beitrag = value;
					this.SendPropertyChanged("BEITRAG");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_beschreibung", Name="BESCHREIBUNG", DbType="TEXT", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string BESCHREIBUNG
		{
			get
			{
				return this._beschreibung;
			}
			set
			{
				if ((this._beschreibung != value))
				{
					this.SendPropertyChanging();
					this._beschreibung = value;
					this.SendPropertyChanged("BESCHREIBUNG");
				}
			}
		}
		
		/// <summary>
		/// Database-generated primary key; AutoSync.Never leaves this property unchanged after an
		/// insert, so the new key is not read back into it.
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
		/// accepts null.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sammel", Name="SAMMEL", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public System.Nullable<int> SAMMEL
		{
			get
			{
				return this._sammel;
			}
			set
			{
				if ((this._sammel != value))
				{
					this.SendPropertyChanging();
					this._sammel = value;
					this.SendPropertyChanged("SAMMEL");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// The local copy keeps a handler removed on another thread between the check and the
			// call from causing a null invocation.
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

		public string Kind
		{
			get
			{ 
				return _art;
			}
			set
			{ 
				ART = value;
			}
		}

		public double Amount
		{
			get
			{ 
				// A null BEITRAG reads as 0.0; a stored float is widened exactly, so 0.1f reads as
				// about 0.100000001490116 rather than 0.1.
				return Convert.ToDouble(_beitrag);
			}
			set
			{ 
				// Narrowing to float rounds the value and turns magnitudes beyond float range into
				// infinity; the value stored is the rounded float, not the double passed in.
				BEITRAG = (float)value;
			}
		}

		public bool Collect
		{
			get
			{ 
				// Null reads as false and any non-zero value as true, so a stored 2 reads as true.
				return Convert.ToBoolean(_sammel);
			}
			set
			{ 
				// true is stored as 1 and false as 0, so reading a stored 2 and writing it back
				// changes the column to 1.
				SAMMEL = Convert.ToInt32(value);
			}
		}

		public string Account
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

		public string Description
		{
			get
			{ 
				return _beschreibung;
			}
			set
			{ 
				BESCHREIBUNG = value;
			}
		}

		public string CostCenterCode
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
