/*
 * Maps rows of the main.Customer table to objects through LINQ to SQL attributes and reports every
 * value change to listeners. Each mapped property keeps its value in a private field named by its
 * Storage setting. Its setter compares the new value with the stored one and acts only on a real
 * change: it calls SendPropertyChanging, writes the field, then calls SendPropertyChanged with the
 * property name. Those two events are how a tracking context or any other subscriber learns of
 * edits, so the changing call has to stay ahead of the field write. A final group of unmapped
 * properties, named like the underscored database columns, reads the same fields and sends writes
 * through the mapped setters.
 */
namespace SELLAZA.DataMigration.DB
{
  
    /// <summary>
    /// Every public property carrying a ColumnAttribute is one column of the table. The Name in
    /// that attribute is the database column, and it differs from the property name only for the
    /// DSN_ columns; for example, property DSNCO1 maps column DSN_CO1. Implementing
    /// INotifyPropertyChanging lets a LINQ to SQL DataContext copy an object's original values on
    /// its first change instead of copying every tracked object up front.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.Customer")]
    public class Customer : System.Object, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Raised before a mapped field is overwritten, so a handler reading the property during
        /// the call still gets the old value.
        /// </summary>
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raised after the field holds the new value, with the mapped property's name in the event
        /// arguments.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Passes the one shared argument object instead of allocating a new one per call. The
        /// method is virtual, so a subclass can extend or replace the notification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local first means that a handler removed on another thread
            // between the null test and the call cannot leave a null delegate to be invoked.
            System.ComponentModel.PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
            // With no subscribers nothing is raised, and the calling setter simply goes on to
            // write its field.
            if ((propertyChanging != null))
            {
                propertyChanging(this, SELLAZA.DataMigration.DB.Customer.emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Unlike the changing path, builds a new PropertyChangedEventArgs on every call, carrying
        /// the given name so subscribers can tell which property moved. Callers pass the mapped
        /// property name, for example "DSNCO1" rather than the column name "DSN_CO1".
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                // Handlers run synchronously, in subscription order, on the thread that called the
                // setter.
                propertyChanged(
                this,
                new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Created once for the type and shared by every instance and every property's changing
        /// notification.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs("");

        /// <summary>
        /// Backing fields for the mapped columns. LINQ to SQL fills them directly through each
        /// column's Storage setting when it materializes a row, so loading data raises no change
        /// events. Every field starts null from the empty constructor, and a null field is written
        /// as NULL in its column.
        /// </summary>
        private string _ad1;

        private string _ad2;

        private string _ad3;

        private string _ad4;

        private string _billbpdetail;

        /// <summary>
        /// This and the other System.Nullable&lt;int&gt; fields hold INTEGER columns; null stands
        /// for a database NULL and is distinct from 0.
        /// </summary>
        private System.Nullable<int> _billbpslip;

        private string _billpayid;

        private string _billpndetail;

        private System.Nullable<int> _billpnslip;

        private string _billybdetail;

        private System.Nullable<int> _billybslip;

        private string _bir;

        private System.Nullable<int> _blg;

        private string _cnt;

        private string _com;

        private System.Nullable<int> _coz;

        private string _cty;

        private System.Nullable<int> _dde;

        private System.Nullable<int> _ddj;

        private System.Nullable<int> _dds;

        private string _deb;

        /// <summary>
        /// Holds the primary key. The database, not this class, produces the value for a new row.
        /// </summary>
        private System.Nullable<int> _dsn;

        private System.Nullable<int> _dsnco1;

        private System.Nullable<int> _dsnco2;

        private System.Nullable<int> _dsnco3;

        private System.Nullable<int> _dsnco4;

        private System.Nullable<int> _dsnco5;

        private System.Nullable<int> _dsnco6;

        /// <summary>
        /// Backing field for DSNCustomerTitle and its alias. Its exact name, casing included, is
        /// quoted in the Storage string, so renaming it alone breaks the mapping.
        /// </summary>
        private System.Nullable<int> _dsncUstomerTitle;

        private System.Nullable<int> _dsnfu1;

        private System.Nullable<int> _dsnfu2;

        private System.Nullable<int> _dsnfu3;

        private System.Nullable<int> _dsnfu4;

        private System.Nullable<int> _dsnfu5;

        private System.Nullable<int> _dsnfu6;

        private string _dsnmEmberChef;

        private System.Nullable<int> _dsnmEmberType;

        private string _dsnmEmberTypeEx;

        private string _eml;

        private string _ent;

        private string _fax;

        private string _firma;

        private string _fn;

        private string _hpg;

        /// <summary>
        /// Holds the Id text column, the only column here declared non-nullable; the constructor
        /// leaves it null until a value is assigned.
        /// </summary>
        private string _id;

        private string _kto;

        private System.Nullable<int> _lan;

        private string _ln;

        private string _lnz;

        private System.Nullable<int> _mem;

        private string _mob;

        private System.Nullable<int> _nowerbung;

        private string _optxt01;

        private string _optxt02;

        private string _optxt03;

        private string _optxt04;

        private string _optxt05;

        private string _optxt06;

        private string _optxt07;

        private string _optxt08;

        private string _optxt09;

        private string _optxt10;

        private System.Nullable<int> _opyn01;

        private System.Nullable<int> _opyn02;

        private System.Nullable<int> _opyn03;

        private System.Nullable<int> _opyn04;

        private System.Nullable<int> _opyn05;

        private System.Nullable<int> _opyn06;

        private System.Nullable<int> _opyn07;

        private System.Nullable<int> _opyn08;

        private System.Nullable<int> _opyn09;

        private System.Nullable<int> _opyn10;

        private System.Nullable<int> _qui;

        private System.Nullable<int> _rs1;

        /// <summary>
        /// The only floating-point field, paired with the single REAL column; every other numeric
        /// column is an integer.
        /// </summary>
        private System.Nullable<float> _rs2;

        private System.Nullable<int> _rs3;

        private System.Nullable<int> _rs4;

        private System.Nullable<int> _sex;

        private System.Nullable<int> _tit;

        private string _tlg;

        private string _tlp;

        private string _vrb;

        private System.Nullable<int> _zfr;

        private string _zip;

        /// <summary>
        /// Performs no initialization: every field keeps its default of null, and no events are
        /// raised during construction.
        /// </summary>
        public Customer()
        {
        }

        /// <summary>
        /// Storage names the field that LINQ to SQL reads and writes directly, bypassing the
        /// setter. DbType TEXT is the declared database type of the column. AutoSync.Never means
        /// LINQ to SQL does not refresh the value from the database after a submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ad1", Name="AD1", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AD1
        {
            // The DebuggerNonUserCode attribute above lets the debugger step over this getter and
            // setter when only user code is being debugged, as it does for every mapped accessor
            // here.
            get
            {
                return this._ad1;
            }
            set
            {
                // String != compares contents, not references. Assigning an equal copy of the
                // current text therefore raises no events, while comparing "x" with null counts as
                // a change.
                if ((this._ad1 != value))
                {
                    // The changing notification goes out while the field still holds the old
                    // value; moving it below the assignment would let a change tracker record the
                    // new value as the original.
                    this.SendPropertyChanging();
                    this._ad1 = value;
                    // The property name is passed as a literal, so renaming the property without
                    // editing this string would send listeners a name that no longer matches.
                    this.SendPropertyChanged("AD1");
                }
            }
        }
        
        /// <summary>
        /// Maps column AD2 to _ad2. Setting it to null when the field already holds null raises
        /// neither event, since two null strings compare equal.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ad2", Name="AD2", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AD2
        {
            get
            {
                return this._ad2;
            }
            set
            {
                if ((this._ad2 != value))
                {
                    this.SendPropertyChanging();
                    this._ad2 = value;
                    this.SendPropertyChanged("AD2");
                }
            }
        }
        
        /// <summary>
        /// Column AD3. Assigning "b" over "a" raises PropertyChanging, stores "b", then raises
        /// PropertyChanged with "AD3".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ad3", Name="AD3", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AD3
        {
            get
            {
                return this._ad3;
            }
            set
            {
                if ((this._ad3 != value))
                {
                    this.SendPropertyChanging();
                    this._ad3 = value;
                    this.SendPropertyChanged("AD3");
                }
            }
        }
        
        /// <summary>
        /// Last of the four AD text columns. String comparison is ordinal and case-sensitive, so
        /// replacing "a" with "A" counts as a change and raises both events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ad4", Name="AD4", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AD4
        {
            get
            {
                return this._ad4;
            }
            set
            {
                if ((this._ad4 != value))
                {
                    this.SendPropertyChanging();
                    this._ad4 = value;
                    this.SendPropertyChanged("AD4");
                }
            }
        }

        /// <summary>
        /// Text column BILLBPDETAIL, held in _billbpdetail. Unlike BILLBPSLIP beside it, the value
        /// is a reference type, so null is its empty state rather than a Nullable without a value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billbpdetail", Name="BILLBPDETAIL", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BILLBPDETAIL
        {
            get
            {
                return this._billbpdetail;
            }
            set
            {
                if ((this._billbpdetail != value))
                {
                    this.SendPropertyChanging();
                    this._billbpdetail = value;
                    this.SendPropertyChanged("BILLBPDETAIL");
                }
            }
        }
        
        /// <summary>
        /// INTEGER column stored as a nullable int, and the setter's != is lifted. So 0 over null
        /// is a change, null over null is not, and 1 over 1 returns without events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billbpslip", Name="BILLBPSLIP", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> BILLBPSLIP
        {
            get
            {
                return this._billbpslip;
            }
            set
            {
                if ((this._billbpslip != value))
                {
                    this.SendPropertyChanging();
                    this._billbpslip = value;
                    this.SendPropertyChanged("BILLBPSLIP");
                }
            }
        }
        
        /// <summary>
        /// Text column BILLPAYID. Only Id is declared non-nullable, so this and the other text
        /// columns accept null and write it as NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billpayid", Name="BILLPAYID", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BILLPAYID
        {
            get
            {
                return this._billpayid;
            }
            set
            {
                if ((this._billpayid != value))
                {
                    this.SendPropertyChanging();
                    this._billpayid = value;
                    this.SendPropertyChanged("BILLPAYID");
                }
            }
        }
        
        /// <summary>
        /// Text column paired by name with BILLPNSLIP. The two are separate columns with no code
        /// linking them, so setting one never touches the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billpndetail", Name="BILLPNDETAIL", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BILLPNDETAIL
        {
            get
            {
                return this._billpndetail;
            }
            set
            {
                if ((this._billpndetail != value))
                {
                    this.SendPropertyChanging();
                    this._billpndetail = value;
                    this.SendPropertyChanged("BILLPNDETAIL");
                }
            }
        }
        
        /// <summary>
        /// Integer column. Assigning 7 over 3 raises PropertyChanging while the getter still
        /// returns 3, then raises PropertyChanged once it returns 7.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billpnslip", Name="BILLPNSLIP", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> BILLPNSLIP
        {
            get
            {
                return this._billpnslip;
            }
            set
            {
                if ((this._billpnslip != value))
                {
                    this.SendPropertyChanging();
                    this._billpnslip = value;
                    this.SendPropertyChanged("BILLPNSLIP");
                }
            }
        }
        
        /// <summary>
        /// Text column. The setter stores the very reference it is given, so later reads return
        /// that same string instance.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billybdetail", Name="BILLYBDETAIL", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BILLYBDETAIL
        {
            get
            {
                return this._billybdetail;
            }
            set
            {
                if ((this._billybdetail != value))
                {
                    this.SendPropertyChanging();
                    this._billybdetail = value;
                    this.SendPropertyChanged("BILLYBDETAIL");
                }
            }
        }
        
        /// <summary>
        /// Integer column. A value that arrives through materialization lands in _billybslip
        /// directly via Storage, so only assignments from code reach this comparison.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_billybslip", Name="BILLYBSLIP", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> BILLYBSLIP
        {
            get
            {
                return this._billybslip;
            }
            set
            {
                if ((this._billybslip != value))
                {
                    this.SendPropertyChanging();
                    this._billybslip = value;
                    this.SendPropertyChanged("BILLYBSLIP");
                }
            }
        }
        
        /// <summary>
        /// Text column BIR. The getter has no side effects and returns whatever the field holds,
        /// including null on a new object.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bir", Name="BIR", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BIR
        {
            get
            {
                return this._bir;
            }
            set
            {
                if ((this._bir != value))
                {
                    this.SendPropertyChanging();
                    this._bir = value;
                    this.SendPropertyChanged("BIR");
                }
            }
        }
        
        /// <summary>
        /// Integer column. The nullable type lets a NULL in the column load as null here instead of
        /// needing a number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_blg", Name="BLG", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> BLG
        {
            get
            {
                return this._blg;
            }
            set
            {
                if ((this._blg != value))
                {
                    this.SendPropertyChanging();
                    this._blg = value;
                    this.SendPropertyChanged("BLG");
                }
            }
        }
        
        /// <summary>
        /// Text column. Raising PropertyChanged with "CNT" lets a subscriber that filters on that
        /// name react to this column alone.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cnt", Name="CNT", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CNT
        {
            get
            {
                return this._cnt;
            }
            set
            {
                if ((this._cnt != value))
                {
                    this.SendPropertyChanging();
                    this._cnt = value;
                    this.SendPropertyChanged("CNT");
                }
            }
        }
        
        /// <summary>
        /// Text column. If a PropertyChanging handler throws, the exception leaves the setter
        /// before the write, so _com keeps its old value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_com", Name="COM", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string COM
        {
            get
            {
                return this._com;
            }
            set
            {
                if ((this._com != value))
                {
                    this.SendPropertyChanging();
                    this._com = value;
                    this.SendPropertyChanged("COM");
                }
            }
        }
        
        /// <summary>
        /// Integer column. If a PropertyChanged handler throws instead, _coz already holds the new
        /// value when the exception surfaces from the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_coz", Name="COZ", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> COZ
        {
            get
            {
                return this._coz;
            }
            set
            {
                if ((this._coz != value))
                {
                    this.SendPropertyChanging();
                    this._coz = value;
                    this.SendPropertyChanged("COZ");
                }
            }
        }
        
        /// <summary>
        /// Text column. Each real change raises two events, so setting CTY to three different
        /// values in turn raises six notifications in total.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cty", Name="CTY", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CTY
        {
            get
            {
                return this._cty;
            }
            set
            {
                if ((this._cty != value))
                {
                    this.SendPropertyChanging();
                    this._cty = value;
                    this.SendPropertyChanged("CTY");
                }
            }
        }
        
        /// <summary>
        /// Integer column. Assigning int.MaxValue stores it as is, since the setter does no range
        /// checking, as with every integer column here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dde", Name="DDE", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DDE
        {
            get
            {
                return this._dde;
            }
            set
            {
                if ((this._dde != value))
                {
                    this.SendPropertyChanging();
                    this._dde = value;
                    this.SendPropertyChanged("DDE");
                }
            }
        }
        
        /// <summary>
        /// Integer column. The assignment only changes the object; the value reaches the database
        /// when a tracking context submits changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ddj", Name="DDJ", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DDJ
        {
            get
            {
                return this._ddj;
            }
            set
            {
                if ((this._ddj != value))
                {
                    this.SendPropertyChanging();
                    this._ddj = value;
                    this.SendPropertyChanged("DDJ");
                }
            }
        }
        
        /// <summary>
        /// Integer column. A plain int such as 4 converts implicitly to int? and is then compared
        /// as 4 against the stored value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dds", Name="DDS", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DDS
        {
            get
            {
                return this._dds;
            }
            set
            {
                if ((this._dds != value))
                {
                    this.SendPropertyChanging();
                    this._dds = value;
                    this.SendPropertyChanged("DDS");
                }
            }
        }
        
        /// <summary>
        /// Text column. The setter neither trims nor normalizes, so " x" and "x" are different
        /// values and switching between them raises both events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deb", Name="DEB", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DEB
        {
            get
            {
                return this._deb;
            }
            set
            {
                if ((this._deb != value))
                {
                    this.SendPropertyChanging();
                    this._deb = value;
                    this.SendPropertyChanged("DEB");
                }
            }
        }
        
        /// <summary>
        /// Primary key column, marked IsDbGenerated, so LINQ to SQL leaves it out of the INSERT and
        /// lets the database assign it. AutoSync.Never tells LINQ to SQL not to read the column
        /// back after a submit, so that step does not copy the generated key into DSN.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsn", Name="DSN", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        /// Property DSNCO1 maps column DSN_CO1. The ColumnAttribute Name, not the property name,
        /// decides the SQL column, while the notifications carry "DSNCO1". The unmapped DSN_CO1
        /// property near the end shares this field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco1", Name="DSN_CO1", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO1
        {
            get
            {
                return this._dsnco1;
            }
            set
            {
                if ((this._dsnco1 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco1 = value;
                    this.SendPropertyChanged("DSNCO1");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_CO2. Writing through either DSNCO2 or the DSN_CO2 alias ends in this setter,
        /// so both paths raise the same events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco2", Name="DSN_CO2", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO2
        {
            get
            {
                return this._dsnco2;
            }
            set
            {
                if ((this._dsnco2 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco2 = value;
                    this.SendPropertyChanged("DSNCO2");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_CO3. For example, DSN_CO3 = 12 over null calls this setter, which raises
        /// PropertyChanging, stores 12 and raises PropertyChanged with "DSNCO3".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco3", Name="DSN_CO3", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO3
        {
            get
            {
                return this._dsnco3;
            }
            set
            {
                if ((this._dsnco3 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco3 = value;
                    this.SendPropertyChanged("DSNCO3");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_CO4. The alias getter reads _dsnco4 directly, so it and this getter return
        /// the same value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco4", Name="DSN_CO4", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO4
        {
            get
            {
                return this._dsnco4;
            }
            set
            {
                if ((this._dsnco4 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco4 = value;
                    this.SendPropertyChanged("DSNCO4");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_CO5. Like the other five CO columns, it is an independent nullable integer
        /// with no checks against the other fields.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco5", Name="DSN_CO5", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO5
        {
            get
            {
                return this._dsnco5;
            }
            set
            {
                if ((this._dsnco5 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco5 = value;
                    this.SendPropertyChanged("DSNCO5");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_CO6, last of the CO group. Assigning 6 over 6 returns without events, whether
        /// it comes through this name or through the alias.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnco6", Name="DSN_CO6", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCO6
        {
            get
            {
                return this._dsnco6;
            }
            set
            {
                if ((this._dsnco6 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnco6 = value;
                    this.SendPropertyChanged("DSNCO6");
                }
            }
        }
        
        /// <summary>
        /// Property DSNCustomerTitle maps column DSN_CustomerTitle and stores into
        /// _dsncUstomerTitle. The Storage string has to match the field name exactly, casing
        /// included, for LINQ to SQL to bind it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsncUstomerTitle", Name="DSN_CustomerTitle", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNCustomerTitle
        {
            get
            {
                return this._dsncUstomerTitle;
            }
            set
            {
                if ((this._dsncUstomerTitle != value))
                {
                    this.SendPropertyChanging();
                    this._dsncUstomerTitle = value;
                    this.SendPropertyChanged("DSNCustomerTitle");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU1. The FU group mirrors the CO group: six nullable integers, each with an
        /// underscored alias at the end of the class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu1", Name="DSN_FU1", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU1
        {
            get
            {
                return this._dsnfu1;
            }
            set
            {
                if ((this._dsnfu1 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu1 = value;
                    this.SendPropertyChanged("DSNFU1");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU2. Null over 8 counts as a change and raises both events with "DSNFU2".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu2", Name="DSN_FU2", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU2
        {
            get
            {
                return this._dsnfu2;
            }
            set
            {
                if ((this._dsnfu2 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu2 = value;
                    this.SendPropertyChanged("DSNFU2");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU3. Clearing the value by assigning null makes the next submit write NULL
        /// for this column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu3", Name="DSN_FU3", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU3
        {
            get
            {
                return this._dsnfu3;
            }
            set
            {
                if ((this._dsnfu3 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu3 = value;
                    this.SendPropertyChanged("DSNFU3");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU4. The event name is "DSNFU4" even when the change started from the DSN_FU4
        /// alias, so listeners have to watch the mapped name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu4", Name="DSN_FU4", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU4
        {
            get
            {
                return this._dsnfu4;
            }
            set
            {
                if ((this._dsnfu4 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu4 = value;
                    this.SendPropertyChanged("DSNFU4");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU5. 0 and null stay distinct, so 0 over null raises both events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu5", Name="DSN_FU5", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU5
        {
            get
            {
                return this._dsnfu5;
            }
            set
            {
                if ((this._dsnfu5 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu5 = value;
                    this.SendPropertyChanged("DSNFU5");
                }
            }
        }
        
        /// <summary>
        /// Column DSN_FU6. The alias setter reuses this comparison, so repeating the current value
        /// through the alias is ignored as well.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnfu6", Name="DSN_FU6", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNFU6
        {
            get
            {
                return this._dsnfu6;
            }
            set
            {
                if ((this._dsnfu6 != value))
                {
                    this.SendPropertyChanging();
                    this._dsnfu6 = value;
                    this.SendPropertyChanged("DSNFU6");
                }
            }
        }
        
        /// <summary>
        /// Text column DSN_MemberChef. Unlike most DSN_ columns it is a string, so its alias
        /// DSN_MemberChef is a string too.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnmEmberChef", Name="DSN_MemberChef", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DSNMemberChef
        {
            get
            {
                return this._dsnmEmberChef;
            }
            set
            {
                if ((this._dsnmEmberChef != value))
                {
                    this.SendPropertyChanging();
                    this._dsnmEmberChef = value;
                    this.SendPropertyChanged("DSNMemberChef");
                }
            }
        }
        
        /// <summary>
        /// Integer column DSN_MemberType. The text column DSN_MemberTypeEx that follows is
        /// separate, and the two are set independently.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnmEmberType", Name="DSN_MemberType", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DSNMemberType
        {
            get
            {
                return this._dsnmEmberType;
            }
            set
            {
                if ((this._dsnmEmberType != value))
                {
                    this.SendPropertyChanging();
                    this._dsnmEmberType = value;
                    this.SendPropertyChanged("DSNMemberType");
                }
            }
        }
        
        /// <summary>
        /// Text column DSN_MemberTypeEx. Changing it raises "DSNMemberTypeEx", a name distinct from
        /// "DSNMemberType", so a filter on one never matches the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsnmEmberTypeEx", Name="DSN_MemberTypeEx", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DSNMemberTypeEx
        {
            get
            {
                return this._dsnmEmberTypeEx;
            }
            set
            {
                if ((this._dsnmEmberTypeEx != value))
                {
                    this.SendPropertyChanging();
                    this._dsnmEmberTypeEx = value;
                    this.SendPropertyChanged("DSNMemberTypeEx");
                }
            }
        }

        /// <summary>
        /// Text column EML. The setter stores whatever string it is given, with no format check.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eml", Name="EML", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EML
        {
            get
            {
                return this._eml;
            }
            set
            {
                if ((this._eml != value))
                {
                    this.SendPropertyChanging();
                    this._eml = value;
                    this.SendPropertyChanged("EML");
                }
            }
        }
        
        /// <summary>
        /// Text column ENT. Assigning the same string instance again is caught by the equality test
        /// and does nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ent", Name="ENT", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ENT
        {
            get
            {
                return this._ent;
            }
            set
            {
                if ((this._ent != value))
                {
                    this.SendPropertyChanging();
                    this._ent = value;
                    this.SendPropertyChanged("ENT");
                }
            }
        }
        
        /// <summary>
        /// Text column FAX. It is held as text, so a value such as "0123" keeps its leading zero,
        /// which an integer column would not.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fax", Name="FAX", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string FAX
        {
            get
            {
                return this._fax;
            }
            set
            {
                if ((this._fax != value))
                {
                    this.SendPropertyChanging();
                    this._fax = value;
                    this.SendPropertyChanged("FAX");
                }
            }
        }
        
        /// <summary>
        /// Text column FIRMA. Apart from this property, nothing in the class reads or writes
        /// _firma.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firma", Name="FIRMA", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string FIRMA
        {
            get
            {
                return this._firma;
            }
            set
            {
                if ((this._firma != value))
                {
                    this.SendPropertyChanging();
                    this._firma = value;
                    this.SendPropertyChanged("FIRMA");
                }
            }
        }
        
        /// <summary>
        /// Text column FN. A PropertyChanged subscriber receives this Customer as the sender, so it
        /// can read FN's new value from the object.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fn", Name="FN", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string FN
        {
            get
            {
                return this._fn;
            }
            set
            {
                if ((this._fn != value))
                {
                    this.SendPropertyChanging();
                    this._fn = value;
                    this.SendPropertyChanged("FN");
                }
            }
        }
        
        /// <summary>
        /// Text column HPG. No length is declared in its DbType, so the mapping puts no cap on the
        /// stored text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hpg", Name="HPG", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string HPG
        {
            get
            {
                return this._hpg;
            }
            set
            {
                if ((this._hpg != value))
                {
                    this.SendPropertyChanging();
                    this._hpg = value;
                    this.SendPropertyChanged("HPG");
                }
            }
        }
        
        /// <summary>
        /// Column Id is the only mapping with CanBeNull=false; it is text and is not the primary
        /// key, which is DSN. The setter itself still accepts null, and the field starts as null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="Id", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Text column KTO. The events are the only way a change is reported, so code that needs to
        /// know of edits has to subscribe before the assignment happens.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kto", Name="KTO", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string KTO
        {
            get
            {
                return this._kto;
            }
            set
            {
                if ((this._kto != value))
                {
                    this.SendPropertyChanging();
                    this._kto = value;
                    this.SendPropertyChanged("KTO");
                }
            }
        }
        
        /// <summary>
        /// Integer column LAN. As an int?, null and every int value, negatives included, are held
        /// unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lan", Name="LAN", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> LAN
        {
            get
            {
                return this._lan;
            }
            set
            {
                if ((this._lan != value))
                {
                    this.SendPropertyChanging();
                    this._lan = value;
                    this.SendPropertyChanged("LAN");
                }
            }
        }
        
        /// <summary>
        /// Text column LN. LNZ below is a separate column, and an edit to either raises events
        /// under its own name only.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ln", Name="LN", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string LN
        {
            get
            {
                return this._ln;
            }
            set
            {
                if ((this._ln != value))
                {
                    this.SendPropertyChanging();
                    this._ln = value;
                    this.SendPropertyChanged("LN");
                }
            }
        }
        
        /// <summary>
        /// Text column LNZ. Its events carry "LNZ", so a subscriber filtering on "LN" does not see
        /// them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lnz", Name="LNZ", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string LNZ
        {
            get
            {
                return this._lnz;
            }
            set
            {
                if ((this._lnz != value))
                {
                    this.SendPropertyChanging();
                    this._lnz = value;
                    this.SendPropertyChanged("LNZ");
                }
            }
        }
        
        /// <summary>
        /// Integer column MEM. A change from 2 to 3 raises PropertyChanging with the shared
        /// arguments, then PropertyChanged with "MEM".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mem", Name="MEM", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> MEM
        {
            get
            {
                return this._mem;
            }
            set
            {
                if ((this._mem != value))
                {
                    this.SendPropertyChanging();
                    this._mem = value;
                    this.SendPropertyChanged("MEM");
                }
            }
        }
        
        /// <summary>
        /// Text column MOB. Setting it inside another property's PropertyChanged handler works as a
        /// nested change, raising its own pair of events before the outer handler returns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mob", Name="MOB", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string MOB
        {
            get
            {
                return this._mob;
            }
            set
            {
                if ((this._mob != value))
                {
                    this.SendPropertyChanging();
                    this._mob = value;
                    this.SendPropertyChanged("MOB");
                }
            }
        }
        
        /// <summary>
        /// Integer column NOWERBUNG. The setter accepts any int and stores it unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nowerbung", Name="NOWERBUNG", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> NOWERBUNG
        {
            get
            {
                return this._nowerbung;
            }
            set
            {
                if ((this._nowerbung != value))
                {
                    this.SendPropertyChanging();
                    this._nowerbung = value;
                    this.SendPropertyChanged("NOWERBUNG");
                }
            }
        }
        
        /// <summary>
        /// First of ten numbered text columns, OPTXT01 to OPTXT10, each with its own field and
        /// event name; no code here treats them as a group.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt01", Name="OPTXT01", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT01
        {
            get
            {
                return this._optxt01;
            }
            set
            {
                if ((this._optxt01 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt01 = value;
                    this.SendPropertyChanged("OPTXT01");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT02. Its event name keeps the zero padding: "OPTXT02", not "OPTXT2".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt02", Name="OPTXT02", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT02
        {
            get
            {
                return this._optxt02;
            }
            set
            {
                if ((this._optxt02 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt02 = value;
                    this.SendPropertyChanged("OPTXT02");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT03. A new Customer returns null here until the property is assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt03", Name="OPTXT03", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT03
        {
            get
            {
                return this._optxt03;
            }
            set
            {
                if ((this._optxt03 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt03 = value;
                    this.SendPropertyChanged("OPTXT03");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT04. "q" over null raises both events, and so does null over "q".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt04", Name="OPTXT04", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT04
        {
            get
            {
                return this._optxt04;
            }
            set
            {
                if ((this._optxt04 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt04 = value;
                    this.SendPropertyChanged("OPTXT04");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT05. Values loaded from a row bypass the setter, so the first assignment
        /// after loading compares against the loaded text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt05", Name="OPTXT05", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT05
        {
            get
            {
                return this._optxt05;
            }
            set
            {
                if ((this._optxt05 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt05 = value;
                    this.SendPropertyChanged("OPTXT05");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT06. Having no alias, this setter is the only code that raises its
        /// events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt06", Name="OPTXT06", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT06
        {
            get
            {
                return this._optxt06;
            }
            set
            {
                if ((this._optxt06 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt06 = value;
                    this.SendPropertyChanged("OPTXT06");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT07. Handlers get the shared changing arguments first, then fresh
        /// changed arguments naming OPTXT07.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt07", Name="OPTXT07", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT07
        {
            get
            {
                return this._optxt07;
            }
            set
            {
                if ((this._optxt07 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt07 = value;
                    this.SendPropertyChanged("OPTXT07");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT08. A handler that sets it to its current value causes no recursion,
        /// because the equality test stops the call.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt08", Name="OPTXT08", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT08
        {
            get
            {
                return this._optxt08;
            }
            set
            {
                if ((this._optxt08 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt08 = value;
                    this.SendPropertyChanged("OPTXT08");
                }
            }
        }
        
        /// <summary>
        /// Text column OPTXT09. With AutoSync.Never, a value the database changes after a submit is
        /// not pulled back into this property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt09", Name="OPTXT09", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT09
        {
            get
            {
                return this._optxt09;
            }
            set
            {
                if ((this._optxt09 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt09 = value;
                    this.SendPropertyChanged("OPTXT09");
                }
            }
        }
        
        /// <summary>
        /// Last numbered text column, OPTXT10. Its two-digit suffix matches the OPYN10 integer
        /// column further down.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optxt10", Name="OPTXT10", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OPTXT10
        {
            get
            {
                return this._optxt10;
            }
            set
            {
                if ((this._optxt10 != value))
                {
                    this.SendPropertyChanging();
                    this._optxt10 = value;
                    this.SendPropertyChanged("OPTXT10");
                }
            }
        }
        
        /// <summary>
        /// First of ten numbered integer columns, OPYN01 to OPYN10. Each is an int? mapped to
        /// INTEGER and changes independently of the OPTXT columns.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn01", Name="OPYN01", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN01
        {
            get
            {
                return this._opyn01;
            }
            set
            {
                if ((this._opyn01 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn01 = value;
                    this.SendPropertyChanged("OPYN01");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN02. 1 over 0 raises both events; 0 over 0 raises none.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn02", Name="OPYN02", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN02
        {
            get
            {
                return this._opyn02;
            }
            set
            {
                if ((this._opyn02 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn02 = value;
                    this.SendPropertyChanged("OPYN02");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN03. Assigning null clears it and is reported as a change whenever a
        /// value was present.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn03", Name="OPYN03", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN03
        {
            get
            {
                return this._opyn03;
            }
            set
            {
                if ((this._opyn03 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn03 = value;
                    this.SendPropertyChanged("OPYN03");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN04. 4 over null raises both events, carrying "OPYN04".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn04", Name="OPYN04", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN04
        {
            get
            {
                return this._opyn04;
            }
            set
            {
                if ((this._opyn04 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn04 = value;
                    this.SendPropertyChanged("OPYN04");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN05. The getter returns the int? itself, and reading .Value on a null
        /// result throws, so callers check HasValue first.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn05", Name="OPYN05", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN05
        {
            get
            {
                return this._opyn05;
            }
            set
            {
                if ((this._opyn05 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn05 = value;
                    this.SendPropertyChanged("OPYN05");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN06. The setter raises nothing for 2 over 2.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn06", Name="OPYN06", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN06
        {
            get
            {
                return this._opyn06;
            }
            set
            {
                if ((this._opyn06 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn06 = value;
                    this.SendPropertyChanged("OPYN06");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN07. GetValueOrDefault() on the result returns 0 when the column holds
        /// NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn07", Name="OPYN07", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN07
        {
            get
            {
                return this._opyn07;
            }
            set
            {
                if ((this._opyn07 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn07 = value;
                    this.SendPropertyChanged("OPYN07");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN08. A PropertyChanging handler sees the number from before the
        /// change, for example 3 while 8 is being written over 3.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn08", Name="OPYN08", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN08
        {
            get
            {
                return this._opyn08;
            }
            set
            {
                if ((this._opyn08 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn08 = value;
                    this.SendPropertyChanged("OPYN08");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN09. Each call compares only against the current field, so setting 1,
        /// 2, then 1 on a new object raises three pairs of events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn09", Name="OPYN09", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN09
        {
            get
            {
                return this._opyn09;
            }
            set
            {
                if ((this._opyn09 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn09 = value;
                    this.SendPropertyChanged("OPYN09");
                }
            }
        }
        
        /// <summary>
        /// Integer column OPYN10, the last of the OPYN group, with the same null and equality rules
        /// as the nine before it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opyn10", Name="OPYN10", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> OPYN10
        {
            get
            {
                return this._opyn10;
            }
            set
            {
                if ((this._opyn10 != value))
                {
                    this.SendPropertyChanging();
                    this._opyn10 = value;
                    this.SendPropertyChanged("OPYN10");
                }
            }
        }
        
        /// <summary>
        /// Integer column QUI. Null over null, the state of a new object, raises no events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_qui", Name="QUI", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> QUI
        {
            get
            {
                return this._qui;
            }
            set
            {
                if ((this._qui != value))
                {
                    this.SendPropertyChanging();
                    this._qui = value;
                    this.SendPropertyChanged("QUI");
                }
            }
        }
        
        /// <summary>
        /// Integer column RS1. The RS group mixes types: RS1, RS3 and RS4 are integers, while RS2
        /// is a float.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rs1", Name="RS1", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> RS1
        {
            get
            {
                return this._rs1;
            }
            set
            {
                if ((this._rs1 != value))
                {
                    this.SendPropertyChanging();
                    this._rs1 = value;
                    this.SendPropertyChanged("RS1");
                }
            }
        }
        
        /// <summary>
        /// REAL column held as float?, so the lifted != uses floating-point comparison. Assigning
        /// float.NaN over NaN counts as unequal and raises both events every time, while 0.0f and
        /// -0.0f compare equal and raise none.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rs2", Name="RS2", DbType="REAL", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<float> RS2
        {
            get
            {
                return this._rs2;
            }
            set
            {
                if ((this._rs2 != value))
                {
                    this.SendPropertyChanging();
                    this._rs2 = value;
                    this.SendPropertyChanged("RS2");
                }
            }
        }
        
        /// <summary>
        /// Integer column RS3. Comparisons here are exact integer tests, unlike RS2's
        /// floating-point one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rs3", Name="RS3", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> RS3
        {
            get
            {
                return this._rs3;
            }
            set
            {
                if ((this._rs3 != value))
                {
                    this.SendPropertyChanging();
                    this._rs3 = value;
                    this.SendPropertyChanged("RS3");
                }
            }
        }
        
        /// <summary>
        /// Integer column RS4. 10 over 9 raises both events with "RS4".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rs4", Name="RS4", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> RS4
        {
            get
            {
                return this._rs4;
            }
            set
            {
                if ((this._rs4 != value))
                {
                    this.SendPropertyChanging();
                    this._rs4 = value;
                    this.SendPropertyChanged("RS4");
                }
            }
        }
        
        /// <summary>
        /// Integer column SEX. It is stored as a plain nullable number, and this class maps it to
        /// no names or values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sex", Name="SEX", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> SEX
        {
            get
            {
                return this._sex;
            }
            set
            {
                if ((this._sex != value))
                {
                    this.SendPropertyChanging();
                    this._sex = value;
                    this.SendPropertyChanged("SEX");
                }
            }
        }
        
        /// <summary>
        /// Integer column TIT. DSNCustomerTitle is a separate integer column, and neither setter
        /// updates the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tit", Name="TIT", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> TIT
        {
            get
            {
                return this._tit;
            }
            set
            {
                if ((this._tit != value))
                {
                    this.SendPropertyChanging();
                    this._tit = value;
                    this.SendPropertyChanged("TIT");
                }
            }
        }
        
        /// <summary>
        /// Text column TLG. Both notifications pass this object as the sender, so a handler can
        /// cast the sender back to Customer.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tlg", Name="TLG", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TLG
        {
            get
            {
                return this._tlg;
            }
            set
            {
                if ((this._tlg != value))
                {
                    this.SendPropertyChanging();
                    this._tlg = value;
                    this.SendPropertyChanged("TLG");
                }
            }
        }
        
        /// <summary>
        /// Text column TLP. Its changed event is raised only after _tlp is written, so a handler
        /// that reads TLP gets the new text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tlp", Name="TLP", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TLP
        {
            get
            {
                return this._tlp;
            }
            set
            {
                if ((this._tlp != value))
                {
                    this.SendPropertyChanging();
                    this._tlp = value;
                    this.SendPropertyChanged("TLP");
                }
            }
        }
        
        /// <summary>
        /// Text column VRB. Like most mapped properties here, the property has the same name as its
        /// column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vrb", Name="VRB", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string VRB
        {
            get
            {
                return this._vrb;
            }
            set
            {
                if ((this._vrb != value))
                {
                    this.SendPropertyChanging();
                    this._vrb = value;
                    this.SendPropertyChanged("VRB");
                }
            }
        }
        
        /// <summary>
        /// Integer column ZFR. 0 is a stored value and differs from null, the absent value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zfr", Name="ZFR", DbType="INTEGER", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> ZFR
        {
            get
            {
                return this._zfr;
            }
            set
            {
                if ((this._zfr != value))
                {
                    this.SendPropertyChanging();
                    this._zfr = value;
                    this.SendPropertyChanged("ZFR");
                }
            }
        }
        
        /// <summary>
        /// Text column ZIP, the last mapped column. As text, it keeps any characters exactly as
        /// given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zip", Name="ZIP", DbType="TEXT", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ZIP
        {
            get
            {
                return this._zip;
            }
            set
            {
                if ((this._zip != value))
                {
                    this.SendPropertyChanging();
                    this._zip = value;
                    this.SendPropertyChanged("ZIP");
                }
            }
        }

        /// <summary>
        /// Unmapped alias named like column DSN_CustomerTitle. Having no ColumnAttribute, it is
        /// ignored by LINQ to SQL for loading and saving. The getter reads the field directly,
        /// while the setter goes through DSNCustomerTitle, so the equality test and both events
        /// still run under the name "DSNCustomerTitle".
        /// </summary>
        public System.Nullable<int> DSN_CustomerTitle
        {
            get
            {
                return this._dsncUstomerTitle;
            }
            set
            {
                // Delegating here instead of writing _dsncUstomerTitle keeps change notification
                // in one place; a direct field write would change the value with no events at all.
                this.DSNCustomerTitle = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNMemberType. Setting DSN_MemberType = 2 over null raises PropertyChanged
        /// with "DSNMemberType", not "DSN_MemberType".
        /// </summary>
        public System.Nullable<int> DSN_MemberType
        {
            get
            {
                return this._dsnmEmberType;
            }
            set
            {
                this.DSNMemberType = value;
            }
        }
        
        /// <summary>
        /// Text alias. The getter returns _dsnmEmberTypeEx without calling DSNMemberTypeEx, which
        /// reads the same field, so both give the same result.
        /// </summary>
        public string DSN_MemberTypeEx
        {
            get
            {
                return this._dsnmEmberTypeEx;
            }
            set
            {
                this.DSNMemberTypeEx = value;
            }
        }
        
        /// <summary>
        /// Text alias for DSNMemberChef. Assigning the current text through it does nothing,
        /// because the mapped setter's comparison runs.
        /// </summary>
        public string DSN_MemberChef
        {
            get
            {
                return this._dsnmEmberChef;
            }
            set
            {
                this.DSNMemberChef = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU1. Being unmapped, it has no translation to SQL, so a LINQ to SQL query
        /// predicate has to use DSNFU1 instead.
        /// </summary>
        public System.Nullable<int> DSN_FU1
        {
            get
            {
                return this._dsnfu1;
            }
            set
            {
                this.DSNFU1 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU2. 5 over 5 raises nothing, through either name.
        /// </summary>
        public System.Nullable<int> DSN_FU2
        {
            get
            {
                return this._dsnfu2;
            }
            set
            {
                this.DSNFU2 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU3. There is no separate field, so the alias and the mapped property
        /// cannot hold different values.
        /// </summary>
        public System.Nullable<int> DSN_FU3
        {
            get
            {
                return this._dsnfu3;
            }
            set
            {
                this.DSNFU3 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU4. The getter has no side effects and raises no events.
        /// </summary>
        public System.Nullable<int> DSN_FU4
        {
            get
            {
                return this._dsnfu4;
            }
            set
            {
                this.DSNFU4 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU5. Subscribers see a change made through it under the name DSNFU5.
        /// </summary>
        public System.Nullable<int> DSN_FU5
        {
            get
            {
                return this._dsnfu5;
            }
            set
            {
                this.DSNFU5 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNFU6, last of the FU aliases, with the same read-field, write-through-setter
        /// shape.
        /// </summary>
        public System.Nullable<int> DSN_FU6
        {
            get
            {
                return this._dsnfu6;
            }
            set
            {
                this.DSNFU6 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO1. Its name equals the column name in DSNCO1's ColumnAttribute, while the
        /// mapped property drops the underscore.
        /// </summary>
        public System.Nullable<int> DSN_CO1
        {
            get
            {
                return this._dsnco1;
            }
            set
            {
                this.DSNCO1 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO2. 9 over null through the alias raises both events as "DSNCO2".
        /// </summary>
        public System.Nullable<int> DSN_CO2
        {
            get
            {
                return this._dsnco2;
            }
            set
            {
                this.DSNCO2 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO3. It is neither mapped nor notified under its own name; its only effect
        /// goes through DSNCO3.
        /// </summary>
        public System.Nullable<int> DSN_CO3
        {
            get
            {
                return this._dsnco3;
            }
            set
            {
                this.DSNCO3 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO4. Null over 4 through the alias counts as a change in the mapped setter.
        /// </summary>
        public System.Nullable<int> DSN_CO4
        {
            get
            {
                return this._dsnco4;
            }
            set
            {
                this.DSNCO4 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO5. The getter returns _dsnco5 as stored, null included.
        /// </summary>
        public System.Nullable<int> DSN_CO5
        {
            get
            {
                return this._dsnco5;
            }
            set
            {
                this.DSNCO5 = value;
            }
        }
        
        /// <summary>
        /// Alias for DSNCO6 and the last member of the class. The class has sixteen such aliases,
        /// one for each underscored column.
        /// </summary>
        public System.Nullable<int> DSN_CO6
        {
            get
            {
                return this._dsnco6;
            }
            set
            {
                this.DSNCO6 = value;
            }
        }
    }
}
