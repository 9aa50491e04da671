/*
 * Maps rows of the main.fg_seltedor_country table to objects for DbLinq: eight column properties
 * plus four one-to-many sets of FGSelteDorClubAddress rows, each set joined on a different key of
 * the address. When a column setter gets a value different from the stored one, it runs the
 * Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged with the
 * property name and runs the Changed hook; an equal value does nothing. The constructor gives each
 * EntitySet a pair of attach and detach callbacks. Adding an address to a set then points that
 * address's matching back-reference at this country, and removing it clears that reference.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

namespace ZalmeRo.Brokers.LinqToSQLite
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_country")]
	public partial class FGSelteDorCountry : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so listeners learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _country;

		private string _countryCode;
		
		private string _countryDe;
		
		private string _countryEn;
		
		private string _countryFr;

		private int _id;

		/// <summary>
		/// Null means the row has no main_country_id; the setter's lifted comparison treats two
		/// nulls as equal and null against any number as different.
		/// </summary>
		private System.Nullable<int> _mainCountryID;

		private System.Nullable<int> _sortOrder;
		
		/// <summary>
		/// The four sets hold addresses that refer to this country through different keys:
		/// InVCountry, InVRegion, COrrCountry and COrrRegion, in that order, as the association
		/// attributes below declare.
		/// </summary>
		private EntitySet<FGSelteDorClubAddress> _fgcRLxcLubAddress;
		
		private EntitySet<FGSelteDorClubAddress> _fgcRLxcLubAddress1;
		
		private EntitySet<FGSelteDorClubAddress> _fgcRLxcLubAddress2;
		
		private EntitySet<FGSelteDorClubAddress> _fgcRLxcLubAddress3;


		public FGSelteDorCountry()
		{
			// The first delegate runs when an address is added to the set and the second when one
			// is removed; each pair writes only its own back-reference property on the address.
			this._fgcRLxcLubAddress = new EntitySet<FGSelteDorClubAddress>(new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress_Attach), new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress_Detach));
			this._fgcRLxcLubAddress1 = new EntitySet<FGSelteDorClubAddress>(new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress1_Attach), new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress1_Detach));
			this._fgcRLxcLubAddress2 = new EntitySet<FGSelteDorClubAddress>(new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress2_Attach), new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress2_Detach));
			this._fgcRLxcLubAddress3 = new EntitySet<FGSelteDorClubAddress>(new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress3_Attach), new Action<FGSelteDorClubAddress>(this.FGSelteDorClubAddress3_Detach));
            // OnCreated runs last, so an implementation in another part of the class sees all four
            // sets already built.
            OnCreated();
		}

		/// <summary>
		/// The setter enforces no length limit against the declared varchar(45).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_country", Name="country", DbType="varchar(45)", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Country
		{
			get
			{
                return this._country;
			}
			set
			{
				// Strings compare by value here, so assigning equal text, or null over null,
				// raises no events and runs no hooks.
				if ((this._country != value))
				{
					// The Changing hook runs before the event and the store, so it sees the old
					// value in the field and the new one as its argument.
					this.OnCountryChanging(value);
					this.SendPropertyChanging();
					this._country = value;
					this.SendPropertyChanged("Country");
					this.OnCountryChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countryCode", Name="country_code", DbType="varchar(6)", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CountryCode
		{
			get
			{
                return this._countryCode;
			}
			set
			{
				if ((this._countryCode != value))
				{
					this.OnCountryCodeChanging(value);
					this.SendPropertyChanging();
					this._countryCode = value;
					this.SendPropertyChanged("CountryCode");
					this.OnCountryCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countryDe", Name="country_de", DbType="varchar(45)", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CountryDE
		{
			get
			{
                return this._countryDe;
			}
			set
			{
				if ((this._countryDe != value))
				{
					this.OnCountryDEChanging(value);
					this.SendPropertyChanging();
					this._countryDe = value;
					this.SendPropertyChanged("CountryDE");
					this.OnCountryDEChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countryEn", Name="country_en", DbType="varchar(45)", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CountryEn
		{
			get
			{
                return this._countryEn;
			}
			set
			{
				if ((this._countryEn != value))
				{
					this.OnCountryEnChanging(value);
					this.SendPropertyChanging();
					this._countryEn = value;
					this.SendPropertyChanged("CountryEn");
					this.OnCountryEnChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_countryFr", Name="country_fr", DbType="varchar(45)", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CountryFr
		{
			get
			{
                return this._countryFr;
			}
			set
			{
				if ((this._countryFr != value))
				{
					this.OnCountryFrChanging(value);
					this.SendPropertyChanging();
					this._countryFr = value;
					this.SendPropertyChanged("CountryFr");
					this.OnCountryFrChanged();
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated marks id as filled by the database on insert; the four address sets below
		/// join on this key through ThisKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mainCountryID", Name="main_country_id", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> MainCountryID
		{
			get
			{
                return this._mainCountryID;
			}
			set
			{
				if ((this._mainCountryID != value))
				{
					this.OnMainCountryIDChanging(value);
					this.SendPropertyChanging();
					this._mainCountryID = value;
					this.SendPropertyChanged("MainCountryID");
					this.OnMainCountryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sortOrder", Name="sort_order", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> SortOrder
		{
			get
			{
                return this._sortOrder;
			}
			set
			{
				// Same lifted comparison as MainCountryID: changing 3 to null or null to 3 raises
				// both events, while null to null raises none.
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

		/// <summary>
		/// An address belongs in this set when its InVCountry value equals this country's ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress", OtherKey="InVCountry", ThisKey="ID", Name="fk_fg_seltedor_club_address_0")]
		[DebuggerNonUserCode()]
		public EntitySet<FGSelteDorClubAddress> FGSelteDorClubAddress
		{
			get
			{
                return this._fgcRLxcLubAddress;
			}
			set
			{
                // The assigned set is stored as is, with whatever callbacks it was built with, and
                // no change events are raised.
                this._fgcRLxcLubAddress = value;
			}
		}

		/// <summary>
		/// Joins ID to the address's InVRegion key instead, so one address can sit in several sets
		/// of the same country when several of its keys hold that ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress1", OtherKey="InVRegion", ThisKey="ID", Name="fk_fg_seltedor_club_address_1")]
		[DebuggerNonUserCode()]
		public EntitySet<FGSelteDorClubAddress> FGSelteDorClubAddress1
		{
			get
			{
                return this._fgcRLxcLubAddress1;
			}
			set
			{
                this._fgcRLxcLubAddress1 = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress2", OtherKey="COrrCountry", ThisKey="ID", Name="fk_fg_seltedor_club_address_2")]
		[DebuggerNonUserCode()]
		public EntitySet<FGSelteDorClubAddress> FGSelteDorClubAddress2
		{
			get
			{
                return this._fgcRLxcLubAddress2;
			}
			set
			{
                this._fgcRLxcLubAddress2 = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress3", OtherKey="COrrRegion", ThisKey="ID", Name="fk_fg_seltedor_club_address_3")]
		[DebuggerNonUserCode()]
		public EntitySet<FGSelteDorClubAddress> FGSelteDorClubAddress3
		{
			get
			{
                return this._fgcRLxcLubAddress3;
			}
			set
			{
                this._fgcRLxcLubAddress3 = value;
			}
		}

		/// <summary>
		/// Both events stay null until a listener subscribes, which is why the Send methods check
		/// before raising.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Virtual, so a subclass can change how the notice goes out; every column setter and every
		/// attach or detach callback calls it before changing state.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}

		}
		/// <summary>
		/// Unlike SendPropertyChanging, each call builds new args carrying the name, for example
		/// "Country" from the Country setter, so listeners can tell which value changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName){
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
		}

       #region Extensibility Method Definitions
        /// <summary>
        /// Calls to a partial method with no implementing declaration are dropped, so these hooks
        /// cost nothing until another part of the partial class defines them.
        /// </summary>
        partial void OnCreated();
        partial void OnCountryChanged();
        partial void OnCountryChanging(string value);
        partial void OnCountryCodeChanged();
        partial void OnCountryCodeChanging(string value);
        partial void OnCountryDEChanged();
        partial void OnCountryDEChanging(string value);
        partial void OnCountryEnChanged();
        partial void OnCountryEnChanging(string value);
        partial void OnCountryFrChanged();
        partial void OnCountryFrChanging(string value);
        partial void OnIDChanged();
        partial void OnIDChanging(int value);
        partial void OnMainCountryIDChanged();
        partial void OnMainCountryIDChanging(System.Nullable<int> value);
        partial void OnSortOrderChanged();
        partial void OnSortOrderChanging(System.Nullable<int> value);
        #endregion
		
		/// <summary>
		/// The first set calls this when an address is added; PropertyChanging is raised on this
		/// country before the address's reference moves.
		/// </summary>
		private void FGSelteDorClubAddress_Attach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			// Each attach callback has to set the reference that matches its own set
			// (FGSelteDorCountry for invoice country, 1 to 3 for the others); cross-wiring them would
			// save the address under the wrong column.
			entity.FGSelteDorCountry = this;
		}
		
		/// <summary>
		/// Raises PropertyChanging on this country, not on the address, before the reference is
		/// cleared.
		/// </summary>
		private void FGSelteDorClubAddress_Detach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			// Clearing the reference leaves the foreign key value of the address up to the
			// FGSelteDorCountry setter on that class.
			entity.FGSelteDorCountry = null;
		}
		
		/// <summary>
		/// Pairs with FGSelteDorClubAddress1 and writes only FGSelteDorCountry1, leaving the
		/// address's other three country references untouched.
		/// </summary>
		private void FGSelteDorClubAddress1_Attach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry1 = this;
		}
		
		private void FGSelteDorClubAddress1_Detach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry1 = null;
		}
		
		/// <summary>
		/// Pairs with the COrrCountry set and sets FGSelteDorCountry2 only.
		/// </summary>
		private void FGSelteDorClubAddress2_Attach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry2 = this;
		}
		
		private void FGSelteDorClubAddress2_Detach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry2 = null;
		}
		
		/// <summary>
		/// Last pair, for the COrrRegion set; it writes FGSelteDorCountry3 only.
		/// </summary>
		private void FGSelteDorClubAddress3_Attach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry3 = this;
		}
		
		/// <summary>
		/// Clears FGSelteDorCountry3 only, so an address removed from this set can still be in the
		/// other three sets of the same country.
		/// </summary>
		private void FGSelteDorClubAddress3_Detach(FGSelteDorClubAddress entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorCountry3 = null;
		}
	}
}
