/*
 * Maps one address row to an object that reports its edits and keeps both ends of its relations in
 * step. Each column setter compares the new value with the stored one and, only on a real change,
 * raises PropertyChanging, stores the value, then raises PropertyChanged. Four single references
 * to FGSelteDorCountry mirror the two country and two region key columns, and their setters update
 * the reference, the country's matching back-collection and the key field together. Three child
 * sets of clubs, client apps and mandators are built in the constructor with callbacks, so adding
 * or removing a child rewrites that child's own reference to this address.
 */
using System;
using System.Data;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace ZalmeRo.Brokers.LinqToSQLite {
	/// <summary>
	/// Entity for one row of main.fg_seltedor_club_address. It holds a correspondence address (corr_*)
	/// and an invoice address (inv_*) side by side. Clubs, client apps and mandators point at it
	/// through their AddressID. Four country-table references are keyed by the two country and two
	/// region columns.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_club_address")]
	public class FGSelteDorClubAddress : object, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// One shared instance with an empty property name is passed on every PropertyChanging
        /// call, so listeners learn that something on this entity will change but not which
        /// property; it is created once rather than per call.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs("");

        /// <summary>
        /// Backing fields for the corr_* columns; the properties below read and write them, and the
        /// association setters write the country and region ones directly.
        /// </summary>
        private string _coRrCity;

        private string _coRrCo;

        private global::System.Nullable<int> _coRrCountry;

        private string _coRrPostalCode;

        private string _coRrPostBox;

        private global::System.Nullable<int> _coRrRegion;

        private string _coRrStreet;

        private int _id;

        /// <summary>
        /// Backing fields for the inv_* columns, paired with the corr_* ones above; several have a
        /// different declared length from their corr_* partner.
        /// </summary>
        private string _inVcIty;

        private string _inVco;

        private global::System.Nullable<int> _inVcOuntry;

        private global::System.Nullable<int> _inViSSameAsCoRr;

        private string _inVpOstalCode;

        private string _inVpOstBox;

        private global::System.Nullable<int> _inVrEgion;

        private string _inVsTreet;

        /// <summary>
        /// Child sets of rows whose AddressID equals this ID; created in the constructor and only
        /// null if a caller assigns null through the public setters.
        /// </summary>
        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> _fgcRLxcLientApp;

        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> _fgcRLxcLub;

        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> _fgcRLxmAnDatOr;

        /// <summary>
        /// One reference per foreign key to the country table: no suffix goes with InVCountry, 1
        /// with InVRegion, 2 with COrrCountry and 3 with COrrRegion, as the Association attributes
        /// below declare.
        /// </summary>
        private global::DbLinq.Data.Linq.EntityRef<FGSelteDorCountry> _fgcRLxcOuntry;

        private global::DbLinq.Data.Linq.EntityRef<FGSelteDorCountry> _fgcRLxcOuntry1;

        private global::DbLinq.Data.Linq.EntityRef<FGSelteDorCountry> _fgcRLxcOuntry2;

        private global::DbLinq.Data.Linq.EntityRef<FGSelteDorCountry> _fgcRLxcOuntry3;

        public FGSelteDorClubAddress()
        {
            // Each set gets an add callback and a remove callback; without them, adding or
            // removing a client app, club or mandator here would not touch that child's own
            // FGSelteDorClubAddress reference.
            this._fgcRLxcLientApp = new EntitySet<FGSelteDorClientApp>(new Action<FGSelteDorClientApp>(this.FGSelteDorClientApp_Attach), new Action<FGSelteDorClientApp>(this.FGSelteDorClientApp_Detach));
            this._fgcRLxcLub = new EntitySet<FGSelteDorClub>(new Action<FGSelteDorClub>(this.FGSelteDorClub_Attach), new Action<FGSelteDorClub>(this.FGSelteDorClub_Detach));
            this._fgcRLxmAnDatOr = new EntitySet<FGSelteDorManDatOr>(new Action<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Attach), new Action<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Detach));
        }

        [Column(Storage="_coRrCity", Name="corr_city", DbType="varchar(30)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string COrrCity
        {
            get
            {
                return this._coRrCity;
            }
            set
            {
                // The != test decides whether anything happens: for strings it compares text, so
                // assigning an equal string raises no events, while null and an empty string count
                // as different.
                if ((this._coRrCity != value))
                {
                    // Changing is raised before the field is written and Changed after, so a
                    // listener on PropertyChanging still sees the old value and one on
                    // PropertyChanged sees the new one.
                    this.SendPropertyChanging();
                    this._coRrCity = value;
                    this.SendPropertyChanged("COrrCity");
                }
            }
        }

        /// <summary>
        /// corr_co is declared varchar(50) while inv_co is varchar(255), so a value copied from
        /// InVCO can be longer than this column's declared size.
        /// </summary>
        [Column(Storage="_coRrCo", Name="corr_co", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string COrrCO
        {
            get
            {
                return this._coRrCo;
            }
            set
            {
                if ((this._coRrCo != value))
                {
                    this.SendPropertyChanging();
                    this._coRrCo = value;
                    this.SendPropertyChanged("COrrCO");
                }
            }
        }

        /// <summary>
        /// Holds the country row ID used by FGSelteDorCountry2. Writing this directly does not update
        /// that reference; setting FGSelteDorCountry2 writes this field without raising change events.
        /// </summary>
        [Column(Storage="_coRrCountry", Name="corr_country", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public global::System.Nullable<int> COrrCountry
        {
            get
            {
                return this._coRrCountry;
            }
            set
            {
                // On Nullable<int> the != is lifted: null to null is equal and raises nothing,
                // while null to 5 or 5 to null counts as a change.
                if ((this._coRrCountry != value))
                {
                    this.SendPropertyChanging();
                    this._coRrCountry = value;
                    this.SendPropertyChanged("COrrCountry");
                }
            }
        }

        /// <summary>
        /// Declared varchar(20), whereas inv_postalcode is varchar(30).
        /// </summary>
        [Column(Storage="_coRrPostalCode", Name="corr_postalcode", DbType="varchar(20)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string COrrPostalCode
        {
            get
            {
                return this._coRrPostalCode;
            }
            set
            {
                if ((this._coRrPostalCode != value))
                {
                    this.SendPropertyChanging();
                    this._coRrPostalCode = value;
                    this.SendPropertyChanged("COrrPostalCode");
                }
            }
        }

        [Column(Storage="_coRrPostBox", Name="corr_postbox", DbType="varchar(20)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string COrrPostBox
        {
            get
            {
                return this._coRrPostBox;
            }
            set
            {
                if ((this._coRrPostBox != value))
                {
                    this.SendPropertyChanging();
                    this._coRrPostBox = value;
                    this.SendPropertyChanged("COrrPostBox");
                }
            }
        }

        /// <summary>
        /// Region IDs resolve against the country table through FGSelteDorCountry3, just as COrrCountry
        /// does through FGSelteDorCountry2.
        /// </summary>
        [Column(Storage="_coRrRegion", Name="corr_region", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public global::System.Nullable<int> COrrRegion
        {
            get
            {
                return this._coRrRegion;
            }
            set
            {
                if ((this._coRrRegion != value))
                {
                    this.SendPropertyChanging();
                    this._coRrRegion = value;
                    this.SendPropertyChanged("COrrRegion");
                }
            }
        }

        [Column(Storage="_coRrStreet", Name="corr_street", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string COrrStreet
        {
            get
            {
                return this._coRrStreet;
            }
            set
            {
                if ((this._coRrStreet != value))
                {
                    this.SendPropertyChanging();
                    this._coRrStreet = value;
                    this.SendPropertyChanged("COrrStreet");
                }
            }
        }

        /// <summary>
        /// Primary key, marked as filled by the database; the three child sets match their
        /// AddressID against this value, and changing it here does not alter any child's AddressID.
        /// </summary>
        [Column(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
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
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [Column(Storage="_inVcIty", Name="inv_city", DbType="varchar(30)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string InVCity
        {
            get
            {
                return this._inVcIty;
            }
            set
            {
                if ((this._inVcIty != value))
                {
                    this.SendPropertyChanging();
                    this._inVcIty = value;
                    this.SendPropertyChanged("InVCity");
                }
            }
        }

        [Column(Storage="_inVco", Name="inv_co", DbType="varchar(255)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string InVCO
        {
            get
            {
                return this._inVco;
            }
            set
            {
                if ((this._inVco != value))
                {
                    this.SendPropertyChanging();
                    this._inVco = value;
                    this.SendPropertyChanged("InVCO");
                }
            }
        }

        /// <summary>
        /// Foreign key for FGSelteDorCountry. The association setter overwrites this field, and clears
        /// it to null when the reference is set to null.
        /// </summary>
        [Column(Storage="_inVcOuntry", Name="inv_country", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public global::System.Nullable<int> InVCountry
        {
            get
            {
                return this._inVcOuntry;
            }
            set
            {
                if ((this._inVcOuntry != value))
                {
                    this.SendPropertyChanging();
                    this._inVcOuntry = value;
                    this.SendPropertyChanged("InVCountry");
                }
            }
        }

        /// <summary>
        /// Stored as a plain nullable integer; nothing in this class reads it, so setting it
        /// neither copies corr_* values into inv_* nor clears them.
        /// </summary>
        [Column(Storage="_inViSSameAsCoRr", Name="inv_issameas_corr", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public global::System.Nullable<int> InVIsSameAsCOrr
        {
            get
            {
                return this._inViSSameAsCoRr;
            }
            set
            {
                if ((this._inViSSameAsCoRr != value))
                {
                    this.SendPropertyChanging();
                    this._inViSSameAsCoRr = value;
                    this.SendPropertyChanged("InVIsSameAsCOrr");
                }
            }
        }

        [Column(Storage="_inVpOstalCode", Name="inv_postalcode", DbType="varchar(30)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string InVPostalCode
        {
            get
            {
                return this._inVpOstalCode;
            }
            set
            {
                if ((this._inVpOstalCode != value))
                {
                    this.SendPropertyChanging();
                    this._inVpOstalCode = value;
                    this.SendPropertyChanged("InVPostalCode");
                }
            }
        }

        [Column(Storage="_inVpOstBox", Name="inv_postbox", DbType="varchar(30)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string InVPostBox
        {
            get
            {
                return this._inVpOstBox;
            }
            set
            {
                if ((this._inVpOstBox != value))
                {
                    this.SendPropertyChanging();
                    this._inVpOstBox = value;
                    this.SendPropertyChanged("InVPostBox");
                }
            }
        }

        /// <summary>
        /// Resolved against the country table through FGSelteDorCountry1.
        /// </summary>
        [Column(Storage="_inVrEgion", Name="inv_region", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public global::System.Nullable<int> InVRegion
        {
            get
            {
                return this._inVrEgion;
            }
            set
            {
                if ((this._inVrEgion != value))
                {
                    this.SendPropertyChanging();
                    this._inVrEgion = value;
                    this.SendPropertyChanged("InVRegion");
                }
            }
        }

        [Column(Storage="_inVsTreet", Name="inv_street", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string InVStreet
        {
            get
            {
                return this._inVsTreet;
            }
            set
            {
                if ((this._inVsTreet != value))
                {
                    this.SendPropertyChanging();
                    this._inVsTreet = value;
                    this.SendPropertyChanged("InVStreet");
                }
            }
        }

        [Association(Storage="_fgcRLxcLientApp", OtherKey="AddressID", ThisKey="ID", Name="fk_fg_seltedor_clientapp_2")]
        [DebuggerNonUserCode()]
        public EntitySet<FGSelteDorClientApp> FGSelteDorClientApp
        {
            get
            {
                return this._fgcRLxcLientApp;
            }
            set
            {
                // Assigning replaces the set built in the constructor; the Attach and Detach
                // callbacks belong to that old instance, so the new set keeps children's
                // references in step only if it was created with callbacks of its own, and no
                // change events are raised.
                this._fgcRLxcLientApp = value;
            }
        }

        /// <summary>
        /// Same shape as FGSelteDorClientApp: a one-to-many set matched on the child's AddressID,
        /// with the same setter behaviour.
        /// </summary>
        [Association(Storage="_fgcRLxcLub", OtherKey="AddressID", ThisKey="ID", Name="fk_fg_seltedor_club_5")]
        [DebuggerNonUserCode()]
        public EntitySet<FGSelteDorClub> FGSelteDorClub
        {
            get
            {
                return this._fgcRLxcLub;
            }
            set
            {
                this._fgcRLxcLub = value;
            }
        }

        /// <summary>
        /// Mandators whose AddressID equals this ID, wired to the mandator Attach and Detach
        /// callbacks below.
        /// </summary>
        [Association(Storage="_fgcRLxmAnDatOr", OtherKey="AddressID", ThisKey="ID", Name="fk_fg_seltedor_mandator_4")]
        [DebuggerNonUserCode()]
        public EntitySet<FGSelteDorManDatOr> FGSelteDorManDatOr
        {
            get
            {
                return this._fgcRLxmAnDatOr;
            }
            set
            {
                this._fgcRLxmAnDatOr = value;
            }
        }

        /// <summary>
        /// Many-to-one side of fk_fg_seltedor_club_address_0. This setter keeps three things in step:
        /// the reference, the country's FGSelteDorClubAddress collection, and InVCountry.
        /// </summary>
        [Association(Storage="_fgcRLxcOuntry", OtherKey="ID", ThisKey="InVCountry", Name="fk_fg_seltedor_club_address_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public FGSelteDorCountry FGSelteDorCountry
        {
            get
            {
                return this._fgcRLxcOuntry.Entity;
            }
            set
            {
                // Worked case: linked to country A with ID 3 and set to B with ID 7. A differs
                // from B, so the reference is cleared, this address leaves A's
                // FGSelteDorClubAddress, the reference becomes B, the address joins B's
                // collection, and InVCountry becomes 7. Setting A again while already linked to A
                // does nothing.
                FGSelteDorCountry previousValue = this._fgcRLxcOuntry.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        // Clearing the reference before removal means that if removing from A's
                        // collection calls back into this setter with null, previousValue is
                        // already null, the values match, and the call returns without looping.
                        this._fgcRLxcOuntry.Entity = null;
                        previousValue.FGSelteDorClubAddress.Remove(this);
                    }
                    // The reference is stored before Add for the same reason: a callback that sets
                    // this property to value again finds previousValue equal and stops.
                    this._fgcRLxcOuntry.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorClubAddress.Add(this);
                        // The key is copied from value.ID at this moment and written straight to
                        // the field; a later change to that country's ID is not carried over here.
                        this._inVcOuntry = value.ID;
                    }
                    else
                    {
                        // A null reference gives a null key, not 0.
                        this._inVcOuntry = default(Nullable<int>);
                    }
                }
            }
        }

        /// <summary>
        /// Same sync sequence as FGSelteDorCountry, but for fk_fg_seltedor_club_address_1. It is keyed by
        /// InVRegion against the country ID and uses the country's FGSelteDorClubAddress1 collection.
        /// </summary>
        [Association(Storage="_fgcRLxcOuntry1", OtherKey="ID", ThisKey="InVRegion", Name="fk_fg_seltedor_club_address_1", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public FGSelteDorCountry FGSelteDorCountry1
        {
            get
            {
                return this._fgcRLxcOuntry1.Entity;
            }
            set
            {
                FGSelteDorCountry previousValue = this._fgcRLxcOuntry1.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        this._fgcRLxcOuntry1.Entity = null;
                        previousValue.FGSelteDorClubAddress1.Remove(this);
                    }
                    this._fgcRLxcOuntry1.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorClubAddress1.Add(this);
                        // The region key takes the country row's ID, for example a reference with
                        // ID 12 sets InVRegion to 12 without going through InVRegion's setter.
                        this._inVrEgion = value.ID;
                    }
                    else
                    {
                        this._inVrEgion = default(Nullable<int>);
                    }
                }
            }
        }

        /// <summary>
        /// Same sync sequence for fk_fg_seltedor_club_address_2. It is keyed by COrrCountry and uses
        /// the country's FGSelteDorClubAddress2 collection.
        /// </summary>
        [Association(Storage="_fgcRLxcOuntry2", OtherKey="ID", ThisKey="COrrCountry", Name="fk_fg_seltedor_club_address_2", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public FGSelteDorCountry FGSelteDorCountry2
        {
            get
            {
                return this._fgcRLxcOuntry2.Entity;
            }
            set
            {
                FGSelteDorCountry previousValue = this._fgcRLxcOuntry2.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        this._fgcRLxcOuntry2.Entity = null;
                        previousValue.FGSelteDorClubAddress2.Remove(this);
                    }
                    this._fgcRLxcOuntry2.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorClubAddress2.Add(this);
                        this._coRrCountry = value.ID;
                    }
                    else
                    {
                        // A null reference clears COrrCountry; the other three key fields are left
                        // as they are.
                        this._coRrCountry = default(Nullable<int>);
                    }
                }
            }
        }

        /// <summary>
        /// Same sync sequence for fk_fg_seltedor_club_address_3. It is keyed by COrrRegion and uses the
        /// country's FGSelteDorClubAddress3 collection.
        /// </summary>
        [Association(Storage="_fgcRLxcOuntry3", OtherKey="ID", ThisKey="COrrRegion", Name="fk_fg_seltedor_club_address_3", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public FGSelteDorCountry FGSelteDorCountry3
        {
            get
            {
                return this._fgcRLxcOuntry3.Entity;
            }
            set
            {
                FGSelteDorCountry previousValue = this._fgcRLxcOuntry3.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        this._fgcRLxcOuntry3.Entity = null;
                        previousValue.FGSelteDorClubAddress3.Remove(this);
                    }
                    this._fgcRLxcOuntry3.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorClubAddress3.Add(this);
                        // Same as the invoice region: a country row with ID 40 makes COrrRegion
                        // 40.
                        this._coRrRegion = value.ID;
                    }
                    else
                    {
                        this._coRrRegion = default(Nullable<int>);
                    }
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes handlers only when at least one is attached; with none, an edit just writes the
        /// field.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike the changing event, this allocates new args carrying the property's public name,
        /// such as "COrrCity", so listeners can tell which value changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a client app is added to FGSelteDorClientApp. Raising changing first records this
        /// address as modified before the child's reference and key are rewritten through its own
        /// setter.
        /// </summary>
        private void FGSelteDorClientApp_Attach(FGSelteDorClientApp entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = this;
        }

        /// <summary>
        /// Runs when a client app is removed from FGSelteDorClientApp: the changing notice comes
        /// first, then the child's reference is set to null through its own setter, which decides
        /// what happens to its AddressID.
        /// </summary>
        private void FGSelteDorClientApp_Detach(FGSelteDorClientApp entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = null;
        }

        /// <summary>
        /// Same two-step pattern for clubs: raise changing on this address, then point the club at
        /// it.
        /// </summary>
        private void FGSelteDorClub_Attach(FGSelteDorClub entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = this;
        }

        /// <summary>
        /// Removal counterpart for clubs; the club ends with a null FGSelteDorClubAddress.
        /// </summary>
        private void FGSelteDorClub_Detach(FGSelteDorClub entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = null;
        }

        /// <summary>
        /// Mandator counterpart of the club and client app add callbacks.
        /// </summary>
        private void FGSelteDorManDatOr_Attach(FGSelteDorManDatOr entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = this;
        }

        /// <summary>
        /// Mandator removal: changing is raised here before the mandator's reference is cleared.
        /// </summary>
        private void FGSelteDorManDatOr_Detach(FGSelteDorManDatOr entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubAddress = null;
        }
    }
}
