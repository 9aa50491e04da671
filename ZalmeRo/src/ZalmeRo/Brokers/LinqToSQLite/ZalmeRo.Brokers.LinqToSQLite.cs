/*
 * Maps three tables in the main schema to entity classes that DbLinq can read and write:
 * mandators, a param/value meta table and migration records. The mandator and migration classes
 * run one sequence whenever a setter gets a different value: the Changing hook with the new value,
 * PropertyChanging, the store, PropertyChanged with the property name, and then the Changed hook.
 * Mandator also holds links to client apps, two status rows, contacts, addresses and accounting
 * rows. Its association setters keep each foreign-key id, the loaded entity and the other side's
 * collection in step. Meta only calls its partial hooks.
 */
namespace ZalmeRo.Brokers.LinqToSQLite
{
	using System.Data;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Windows.Forms;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_mandator")]
    public partial class FGSelteDorManDatOr : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One instance serves every mandator and every property, so each PropertyChanging notice
        /// carries an empty property name. A listener learns only that something on the object is
        /// about to change, not which column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

        #region Private fields for properties
        /// <summary>
        /// Each nullable id below holds a foreign key, and null means no link. The association
        /// setters further down write these fields directly, so those writes skip the property
        /// setters, their hooks and their events.
        /// </summary>
        private System.Nullable<int> _addressID;
        private System.Nullable<int> _clientAppID;
        private string _cmClubID;
        private System.Nullable<int> _contactID;
        private System.Nullable<int> _contactMigrationStatusID;
        private string _correspondAnCeLanguage;
        private System.Nullable<int> _lanreLorStatusID;
        private System.Nullable<int> _financeMigrationStatusID;
        private string _foundingYear;
        /// <summary>
        /// A plain int, so a new mandator reads 0 here until a value is assigned. The accounting
        /// association matches on this value.
        /// </summary>
        private int _id;
        private string _numberContacts;
        private System.Nullable<int> _occupation;
        private string _sysTeMlAnguage;
        private string _title;
        private string _website;
        private System.Nullable<int> _workFlowStatusID;
        #endregion

        #region Private fields for associations
        /// <summary>
        /// The one-to-many side of the accounting link. It is the only association field the
        /// constructor creates, because its attach and detach handlers must be bound to this
        /// instance.
        /// </summary>
        private EntitySet<FGSelteDorAccounting> _fgcRLxaCcounting;
        private EntityRef<FGSelteDorClientApp> _fgcRLxcLientApp;
        /// <summary>
        /// Two refs of the same status type: the plain one follows LanreLorStatusID and the one
        /// ending in 1 follows WorkFlowStatusID.
        /// </summary>
        private EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus;
        private EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus1;
        private EntityRef<FGSelteDorClubContact> _fgcRLxcLubContact;
        private EntityRef<FGSelteDorClubAddress> _fgcRLxcLubAddress;
        #endregion

        #region Partial methods
        /// <summary>
        /// These partial methods have no body in this part of the class. C# drops the calls to them
        /// unless another part of the partial class implements them, so each setter costs only its
        /// event calls by default.
        /// </summary>
        partial void OnCreated();
        partial void OnAddressIDChanging(System.Nullable<int> value);
        partial void OnAddressIDChanged();
        partial void OnClientAppIDChanging(System.Nullable<int> value);
        partial void OnClientAppIDChanged();
        partial void OnCmClubIDChanging(string value);
        partial void OnCmClubIDChanged();
        partial void OnContactIDChanging(System.Nullable<int> value);
        partial void OnContactIDChanged();
        partial void OnContactMigrationStatusIDChanging(System.Nullable<int> value);
        partial void OnContactMigrationStatusIDChanged();
        partial void OnCorrespondAnCeLanguageChanging(string value);
        partial void OnCorrespondAnCeLanguageChanged();
        partial void OnLanreLorStatusIDChanging(System.Nullable<int> value);
        partial void OnLanreLorStatusIDChanged();
        partial void OnFinanceMigrationStatusIDChanging(System.Nullable<int> value);
        partial void OnFinanceMigrationStatusIDChanged();
        partial void OnFoundingYearChanging(string value);
        partial void OnFoundingYearChanged();
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
        partial void OnNumberContactsChanging(string value);
        partial void OnNumberContactsChanged();
        partial void OnOccupationChanging(System.Nullable<int> value);
        partial void OnOccupationChanged();
        partial void OnSysTeMLanguageChanging(string value);
        partial void OnSysTeMLanguageChanged();
        partial void OnTitleChanging(string value);
        partial void OnTitleChanged();
        partial void OnWebsiteChanging(string value);
        partial void OnWebsiteChanged();
        partial void OnWorkFlowStatusIDChanging(System.Nullable<int> value);
        partial void OnWorkFlowStatusIDChanged();
        #endregion

        /// <summary>
        /// Builds the accounting set with this instance's attach and detach handlers, then calls
        /// OnCreated last so that any implementation of it already sees the set in place.
        /// </summary>
        public FGSelteDorManDatOr()
        {
            this._fgcRLxaCcounting = new EntitySet<FGSelteDorAccounting>(new Action<FGSelteDorAccounting>(this.FGSelteDorAccounting_Attach), new Action<FGSelteDorAccounting>(this.FGSelteDorAccounting_Detach));
            OnCreated();
        }

        #region Property mappings

        /// <summary>
        /// AddressID can be set directly or through FGSelteDorClubAddress. Setting the id alone does
        /// not load or swap the linked address entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_addressID", Name="address_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> AddressID
        {
            get
            {
                return this._addressID;
            }
            set
            {
                // The comparison is lifted over Nullable<int>, so null against null counts as
                // equal and the setter does nothing. Null against 5, or 5 against 6, counts as a
                // change.
                if ((this._addressID != value))
                {
                    // The Changing hook and PropertyChanging both run while the old value is still
                    // stored. PropertyChanged and the Changed hook run after the new value is in
                    // place.
                    this.OnAddressIDChanging(value);
                    this.SendPropertyChanging();
                    this._addressID = value;
                    this.SendPropertyChanged("AddressID");
                    this.OnAddressIDChanged();
                }
            }
        }

        /// <summary>
        /// ClientAppID can be set directly or through FGSelteDorClientApp. Setting the id alone leaves
        /// the loaded client app and its collection as they are.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientAppID", Name="clientapp_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> ClientAppID
        {
            get
            {
                return this._clientAppID;
            }
            set
            {
                // Example: with _clientAppID at 3, setting 3 returns at once. Setting 7 raises
                // PropertyChanging with an empty name and then PropertyChanged with the name
                // ClientAppID.
                if ((this._clientAppID != value))
                {
                    this.OnClientAppIDChanging(value);
                    this.SendPropertyChanging();
                    this._clientAppID = value;
                    this.SendPropertyChanged("ClientAppID");
                    this.OnClientAppIDChanged();
                }
            }
        }

        /// <summary>
        /// CanBeNull=false and the varchar(50) length are mapping flags only. This setter stores
        /// null or a longer string without checking either.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cmClubID", Name="cm_club_id", DbType="varchar(50)", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CmClubID
        {
            get
            {
                return this._cmClubID;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string that is a
                // different instance counts as no change and raises nothing.
                if ((this._cmClubID != value))
                {
                    this.OnCmClubIDChanging(value);
                    this.SendPropertyChanging();
                    this._cmClubID = value;
                    this.SendPropertyChanged("CmClubID");
                    this.OnCmClubIDChanged();
                }
            }
        }

        /// <summary>
        /// Setting this id directly moves only the number. The FGSelteDorClubContact setter below
        /// also writes this field, but it does so without events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactID", Name="contact_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> ContactID
        {
            get
            {
                return this._contactID;
            }
            set
            {
                if ((this._contactID != value))
                {
                    this.OnContactIDChanging(value);
                    this.SendPropertyChanging();
                    this._contactID = value;
                    this.SendPropertyChanged("ContactID");
                    this.OnContactIDChanged();
                }
            }
        }

        /// <summary>
        /// The contact migration status id has no association mapping, unlike the lanrelor and
        /// workflow status ids, so setting it changes no collection on any status.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactMigrationStatusID", Name="contactmigration_status_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> ContactMigrationStatusID
        {
            get
            {
                return this._contactMigrationStatusID;
            }
            set
            {
                if ((this._contactMigrationStatusID != value))
                {
                    this.OnContactMigrationStatusIDChanging(value);
                    this.SendPropertyChanging();
                    this._contactMigrationStatusID = value;
                    this.SendPropertyChanged("ContactMigrationStatusID");
                    this.OnContactMigrationStatusIDChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_correspondAnCeLanguage", Name="correspondance_language", DbType="varchar(255)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CorrespondAnCeLanguage
        {
            get
            {
                return this._correspondAnCeLanguage;
            }
            set
            {
                if ((this._correspondAnCeLanguage != value))
                {
                    this.OnCorrespondAnCeLanguageChanging(value);
                    this.SendPropertyChanging();
                    this._correspondAnCeLanguage = value;
                    this.SendPropertyChanged("CorrespondAnCeLanguage");
                    this.OnCorrespondAnCeLanguageChanged();
                }
            }
        }

        /// <summary>
        /// This id backs the FGSelteDorClientAppStatus link. Changing it here leaves that link and
        /// the status's FGSelteDorManDatOr collection as they were.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lanreLorStatusID", Name="lanrelor_status_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> LanreLorStatusID
        {
            get
            {
                return this._lanreLorStatusID;
            }
            set
            {
                if ((this._lanreLorStatusID != value))
                {
                    this.OnLanreLorStatusIDChanging(value);
                    this.SendPropertyChanging();
                    this._lanreLorStatusID = value;
                    this.SendPropertyChanged("LanreLorStatusID");
                    this.OnLanreLorStatusIDChanged();
                }
            }
        }

        /// <summary>
        /// Like the contact migration id, this finance id is a plain column, and no link entity or
        /// collection follows it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_financeMigrationStatusID", Name="financemigration_status_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> FinanceMigrationStatusID
        {
            get
            {
                return this._financeMigrationStatusID;
            }
            set
            {
                if ((this._financeMigrationStatusID != value))
                {
                    this.OnFinanceMigrationStatusIDChanging(value);
                    this.SendPropertyChanging();
                    this._financeMigrationStatusID = value;
                    this.SendPropertyChanged("FinanceMigrationStatusID");
                    this.OnFinanceMigrationStatusIDChanged();
                }
            }
        }

        /// <summary>
        /// The founding year is stored as text, so no numeric range is checked. Any string, null
        /// included, is kept as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_foundingYear", Name="founding_year", DbType="varchar(20)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FoundingYear
        {
            get
            {
                return this._foundingYear;
            }
            set
            {
                if ((this._foundingYear != value))
                {
                    this.OnFoundingYearChanging(value);
                    this.SendPropertyChanging();
                    this._foundingYear = value;
                    this.SendPropertyChanged("FoundingYear");
                    this.OnFoundingYearChanged();
                }
            }
        }

        /// <summary>
        /// This is the primary key, and it is marked as generated by the database. The accounting
        /// association uses it as ThisKey, so attached rows are matched on this value. Changing it
        /// here does not rewrite those rows' ManDatOrID.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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

        /// <summary>
        /// The count is mapped as varchar(50), so it is held and compared as text, not as a number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberContacts", Name="number_contacts", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string NumberContacts
        {
            get
            {
                return this._numberContacts;
            }
            set
            {
                if ((this._numberContacts != value))
                {
                    this.OnNumberContactsChanging(value);
                    this.SendPropertyChanging();
                    this._numberContacts = value;
                    this.SendPropertyChanged("NumberContacts");
                    this.OnNumberContactsChanged();
                }
            }
        }

        /// <summary>
        /// Occupation is a nullable integer with no association mapping, so setting it touches no
        /// other entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_occupation", Name="occupation", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> Occupation
        {
            get
            {
                return this._occupation;
            }
            set
            {
                if ((this._occupation != value))
                {
                    this.OnOccupationChanging(value);
                    this.SendPropertyChanging();
                    this._occupation = value;
                    this.SendPropertyChanged("Occupation");
                    this.OnOccupationChanged();
                }
            }
        }

        /// <summary>
        /// Storage names the field _sysTeMlAnguage exactly, case included, because the mapping
        /// finds the member by that name. Renaming the field without changing the attribute would
        /// break the mapping.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sysTeMlAnguage", Name="systemlanguage", DbType="varchar(10)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SysTeMLanguage
        {
            get
            {
                return this._sysTeMlAnguage;
            }
            set
            {
                if ((this._sysTeMlAnguage != value))
                {
                    this.OnSysTeMLanguageChanging(value);
                    this.SendPropertyChanging();
                    this._sysTeMlAnguage = value;
                    this.SendPropertyChanged("SysTeMLanguage");
                    this.OnSysTeMLanguageChanged();
                }
            }
        }

        /// <summary>
        /// As with CmClubID, CanBeNull=false is not enforced by this setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_title", Name="title", DbType="varchar(255)", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    this.OnTitleChanging(value);
                    this.SendPropertyChanging();
                    this._title = value;
                    this.SendPropertyChanged("Title");
                    this.OnTitleChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_website", Name="website", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Website
        {
            get
            {
                return this._website;
            }
            set
            {
                if ((this._website != value))
                {
                    this.OnWebsiteChanging(value);
                    this.SendPropertyChanging();
                    this._website = value;
                    this.SendPropertyChanged("Website");
                    this.OnWebsiteChanged();
                }
            }
        }

        /// <summary>
        /// This id backs the second status link, FGSelteDorClientAppStatus1. Setting it directly
        /// leaves that link and the status's FGSelteDorManDatOr1 collection unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_workFlowStatusID", Name="workflow_status_id", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> WorkFlowStatusID
        {
            get
            {
                return this._workFlowStatusID;
            }
            set
            {
                if ((this._workFlowStatusID != value))
                {
                    this.OnWorkFlowStatusIDChanging(value);
                    this.SendPropertyChanging();
                    this._workFlowStatusID = value;
                    this.SendPropertyChanged("WorkFlowStatusID");
                    this.OnWorkFlowStatusIDChanged();
                }
            }
        }
        #endregion

        #region Association mappings

        /// <summary>
        /// Links this mandator's ID to each accounting row's ManDatOrID. This side has no
        /// IsForeignKey flag, so the mandator is the parent here.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxaCcounting", OtherKey="ManDatOrID", ThisKey="ID", Name="fk_fg_seltedor_accounting_0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EntitySet<FGSelteDorAccounting> FGSelteDorAccounting
        {
            get
            {
                return this._fgcRLxaCcounting;
            }
            set
            {
                // Assigning a new set replaces the instance the constructor built together with
                // its attach and detach handlers. The new set carries only whatever handlers it
                // was built with.
                this._fgcRLxaCcounting = value;
            }
        }

        /// <summary>
        /// The foreign key ClientAppID points at the app's ID, and the inverse collection is the
        /// app's FGSelteDorManDatOr.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientApp", OtherKey="ID", ThisKey="ClientAppID", Name="fk_fg_seltedor_mandator_0", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FGSelteDorClientApp FGSelteDorClientApp
        {
            get
            {
                return this._fgcRLxcLientApp.Entity;
            }
            set
            {
                // The comparison uses the loaded entity, not ClientAppID. After the id alone has
                // been changed, the old entity is still the one removed from its collection.
                FGSelteDorClientApp previousValue = this._fgcRLxcLientApp.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        // The ref is cleared before the removal. If the removal calls back into
                        // this setter with null, old and new are both null and the call returns at
                        // once instead of recursing.
                        this._fgcRLxcLientApp.Entity = null;
                        previousValue.FGSelteDorManDatOr.Remove(this);
                    }
                    // The new app is stored before Add for the same reason: a call back with this
                    // app finds it already loaded and stops.
                    this._fgcRLxcLientApp.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorManDatOr.Add(this);
                        // Example: moving from an app with ID 3 to one with ID 7 removes this
                        // mandator from the first app's collection, adds it to the second's, and
                        // leaves _clientAppID at 7. No ClientAppID events are raised.
                        this._clientAppID = value.ID;
                    }
                    else
                    {
                        // Clearing the link also clears the id to null, so the row keeps no
                        // dangling foreign key.
                        this._clientAppID = default(Nullable<int>);
                    }
                }
            }
        }

        /// <summary>
        /// Two associations point at the status table. This one runs through LanreLorStatusID, and
        /// its inverse collection on the status is FGSelteDorManDatOr.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus", OtherKey="ID", ThisKey="LanreLorStatusID", Name="fk_fg_seltedor_mandator_1", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FGSelteDorClientAppStatus FGSelteDorClientAppStatus
        {
            get
            {
                return this._fgcRLxcLientAppStatus.Entity;
            }
            set
            {
                // As with the client app, the old status comes from the loaded ref, not from
                // LanreLorStatusID.
                FGSelteDorClientAppStatus previousValue = this._fgcRLxcLientAppStatus.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        // This is cleared before the removal so that a call back with null finds
                        // nothing left to undo.
                        this._fgcRLxcLientAppStatus.Entity = null;
                        previousValue.FGSelteDorManDatOr.Remove(this);
                    }
                    this._fgcRLxcLientAppStatus.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorManDatOr.Add(this);
                        // As with the other links, the raw field is set, so LanreLorStatusID
                        // raises no events of its own here.
                        this._lanreLorStatusID = value.ID;
                    }
                    else
                    {
                        // Setting the link to null also sets the lanrelor id to null, and no event
                        // is raised for either change.
                        this._lanreLorStatusID = default(Nullable<int>);
                    }
                }
            }
        }

        /// <summary>
        /// This second link to the same status table runs through WorkFlowStatusID, and its inverse
        /// collection is FGSelteDorManDatOr1. Swapping the two collections would file a mandator under
        /// the wrong status.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus1", OtherKey="ID", ThisKey="WorkFlowStatusID", Name="fk_fg_seltedor_mandator_2", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FGSelteDorClientAppStatus FGSelteDorClientAppStatus1
        {
            get
            {
                return this._fgcRLxcLientAppStatus1.Entity;
            }
            set
            {
                // The status held in the workflow ref is independent of the lanrelor ref, even
                // when both point at the same status.
                FGSelteDorClientAppStatus previousValue = this._fgcRLxcLientAppStatus1.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        this._fgcRLxcLientAppStatus1.Entity = null;
                        // This uses FGSelteDorManDatOr1, not FGSelteDorManDatOr, to match the workflow
                        // link. The same status can hold a mandator in both of its collections.
                        previousValue.FGSelteDorManDatOr1.Remove(this);
                    }
                    // The new status is stored before Add, so a call back with the same status
                    // returns at once.
                    this._fgcRLxcLientAppStatus1.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorManDatOr1.Add(this);
                        // This writes the workflow id, not the lanrelor id. Pointing both links at
                        // one status with ID 4 leaves 4 in both fields.
                        this._workFlowStatusID = value.ID;
                    }
                    else
                    {
                        // Clearing this link nulls only the workflow id. Any lanrelor link stays
                        // in place.
                        this._workFlowStatusID = default(Nullable<int>);
                    }
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubContact", OtherKey="ID", ThisKey="ContactID", Name="fk_fg_seltedor_mandator_3", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FGSelteDorClubContact FGSelteDorClubContact
        {
            get
            {
                return this._fgcRLxcLubContact.Entity;
            }
            set
            {
                // The previous contact comes from the loaded ref. A ContactID changed by hand does
                // not decide which contact is detached.
                FGSelteDorClubContact previousValue = this._fgcRLxcLubContact.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        // The ref is cleared first, so a call back into this setter with null sees
                        // no change and stops.
                        this._fgcRLxcLubContact.Entity = null;
                        previousValue.FGSelteDorManDatOr.Remove(this);
                    }
                    this._fgcRLxcLubContact.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorManDatOr.Add(this);
                        // Example: linking a contact with ID 12 adds this mandator to that
                        // contact's collection and sets _contactID to 12, and ContactID raises no
                        // events.
                        this._contactID = value.ID;
                    }
                    else
                    {
                        // Unlinking leaves the contact id null.
                        this._contactID = default(Nullable<int>);
                    }
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress", OtherKey="ID", ThisKey="AddressID", Name="fk_fg_seltedor_mandator_4", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FGSelteDorClubAddress FGSelteDorClubAddress
        {
            get
            {
                return this._fgcRLxcLubAddress.Entity;
            }
            set
            {
                // The old address comes from the loaded ref, not from AddressID.
                FGSelteDorClubAddress previousValue = this._fgcRLxcLubAddress.Entity;
                if ((previousValue != value))
                {
                    if ((previousValue != null))
                    {
                        // The ref is cleared before the removal, following the same pattern as the
                        // other links, so a call back with null is a no-op.
                        this._fgcRLxcLubAddress.Entity = null;
                        previousValue.FGSelteDorManDatOr.Remove(this);
                    }
                    this._fgcRLxcLubAddress.Entity = value;
                    if ((value != null))
                    {
                        value.FGSelteDorManDatOr.Add(this);
                        // The address's ID is copied into the raw field, so AddressID stays in
                        // step without firing its hooks or events.
                        this._addressID = value.ID;
                    }
                    else
                    {
                        // Removing the address link also empties the foreign key.
                        this._addressID = default(Nullable<int>);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Raised before any mapped column changes, always with the shared empty-name arguments.
        /// Adding or removing accounting rows raises it too, through the attach and detach
        /// handlers.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a column value is stored, carrying the property name, for example "Title".
		/// The association setters and the attach handlers never raise it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a derived type can change how the notice is raised. The setters call it only
        /// after their equality check passes.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // Each call builds a new args object carrying the property name, unlike the shared
                // empty one used for PropertyChanging.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region Attachment handlers

        /// <summary>
        /// Called when an accounting row is added to the set. It announces the change and then
        /// points the row back at this mandator, so both sides of the link agree.
        /// </summary>
        private void FGSelteDorAccounting_Attach(FGSelteDorAccounting entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorManDatOr = this;
        }

        /// <summary>
        /// Called when an accounting row leaves the set. It announces the change and clears the
        /// row's link to this mandator.
        /// </summary>
        private void FGSelteDorAccounting_Detach(FGSelteDorAccounting entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorManDatOr = null;
        }
        #endregion
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_meta")]
    public partial class FGSelteDorMeta
    {
        #region Private fields for properties
        /// <summary>
        /// Maps a table of param/value text pairs. The class implements neither change-notification
        /// interface, so its setters call only the partial hooks and no listener hears of a change.
        /// No column is marked as primary key.
        /// </summary>
        private string _paraM;
        private string _value;
        #endregion

        #region Partial methods
        partial void OnCreated();
        partial void OnParaMChanging(string value);
        partial void OnParaMChanged();
        partial void OnValueChanging(string value);
        partial void OnValueChanged();
        #endregion

        /// <summary>
        /// Only calls OnCreated, because there are no associations to set up.
        /// </summary>
        public FGSelteDorMeta()
        {
            OnCreated();
        }

        #region Property mappings

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paraM", Name="param", DbType="TEXT", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ParaM
        {
            get
            {
                return this._paraM;
            }
            set
            {
                // Contents are compared, so an equal string skips both hooks and leaves the stored
                // instance in place.
                if ((this._paraM != value))
                {
                    this.OnParaMChanging(value);
                    this._paraM = value;
                    this.OnParaMChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_value", Name="value", DbType="TEXT", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Same pattern as ParaM: the Changing hook sees the old value still stored, and
                // the Changed hook sees the new one.
                if ((this._value != value))
                {
                    this.OnValueChanging(value);
                    this._value = value;
                    this.OnValueChanged();
                }
            }
        }
        #endregion
    }

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_migration")]
    public partial class FGSelteDorMigration : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all migration records, so PropertyChanging here also carries no property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

        #region Private fields for properties
        private System.Nullable<System.DateTime> _cdDfAdMiNFilledOn;
        private System.Nullable<System.DateTime> _cdDfCustomerFilledOn;
        private string _cdDfLink;
        private string _cdDfStatus;
        /// <summary>
        /// Unlike the mandator's int key, this key is nullable, so a new migration record holds
        /// null until a value is assigned.
        /// </summary>
        private System.Nullable<int> _id;
        /// <summary>
        /// A plain column with no association mapped, so setting it loads no mandator and changes
        /// no collection.
        /// </summary>
        private System.Nullable<int> _manDatOrID;
        /// <summary>
        /// A nullable int, so a size above 2147483647 cannot be held in this field.
        /// </summary>
        private System.Nullable<int> _migrationFileSize;
        private string _migrationStatus;
        private string _migrationType;
        private System.Nullable<System.DateTime> _migrationUploadEdAt;
        #endregion

        #region Partial methods
        partial void OnCreated();
        partial void OnCdDfAdMInFilledOnChanging(System.Nullable<System.DateTime> value);
        partial void OnCdDfAdMInFilledOnChanged();
        partial void OnCdDfCustomerFilledOnChanging(System.Nullable<System.DateTime> value);
        partial void OnCdDfCustomerFilledOnChanged();
        partial void OnCdDfLinkChanging(string value);
        partial void OnCdDfLinkChanged();
        partial void OnCdDfStatusChanging(string value);
        partial void OnCdDfStatusChanged();
        partial void OnIDChanging(System.Nullable<int> value);
        partial void OnIDChanged();
        partial void OnManDatOrIDChanging(System.Nullable<int> value);
        partial void OnManDatOrIDChanged();
        partial void OnMigrationFileSizeChanging(System.Nullable<int> value);
        partial void OnMigrationFileSizeChanged();
        partial void OnMigrationStatusChanging(string value);
        partial void OnMigrationStatusChanged();
        partial void OnMigrationTypeChanging(string value);
        partial void OnMigrationTypeChanged();
        partial void OnMigrationUploadEdAtChanging(System.Nullable<System.DateTime> value);
        partial void OnMigrationUploadEdAtChanged();
        #endregion

        public FGSelteDorMigration()
        {
            OnCreated();
        }

        #region Property mappings

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cdDfAdMiNFilledOn", Name="cddf_admin_filledon", DbType="DATETIME", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.DateTime> CdDfAdMInFilledOn
        {
            get
            {
                return this._cdDfAdMiNFilledOn;
            }
            set
            {
                // The nullable DateTime comparison treats two equal times, or two nulls, as no
                // change. Null to a time, or one time to another, raises both events.
                if ((this._cdDfAdMiNFilledOn != value))
                {
                    this.OnCdDfAdMInFilledOnChanging(value);
                    this.SendPropertyChanging();
                    this._cdDfAdMiNFilledOn = value;
                    this.SendPropertyChanged("CdDfAdMInFilledOn");
                    this.OnCdDfAdMInFilledOnChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cdDfCustomerFilledOn", Name="cddf_customer_filledon", DbType="DATETIME", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.DateTime> CdDfCustomerFilledOn
        {
            get
            {
                return this._cdDfCustomerFilledOn;
            }
            set
            {
                if ((this._cdDfCustomerFilledOn != value))
                {
                    this.OnCdDfCustomerFilledOnChanging(value);
                    this.SendPropertyChanging();
                    this._cdDfCustomerFilledOn = value;
                    this.SendPropertyChanged("CdDfCustomerFilledOn");
                    this.OnCdDfCustomerFilledOnChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cdDfLink", Name="cddf_link", DbType="TEXT", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CdDfLink
        {
            get
            {
                return this._cdDfLink;
            }
            set
            {
                // String contents are compared, so re-assigning an equal link raises nothing.
                if ((this._cdDfLink != value))
                {
                    this.OnCdDfLinkChanging(value);
                    this.SendPropertyChanging();
                    this._cdDfLink = value;
                    this.SendPropertyChanged("CdDfLink");
                    this.OnCdDfLinkChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cdDfStatus", Name="cddf_status", DbType="VARCHAR(20)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CdDfStatus
        {
            get
            {
                return this._cdDfStatus;
            }
            set
            {
                if ((this._cdDfStatus != value))
                {
                    this.OnCdDfStatusChanging(value);
                    this.SendPropertyChanging();
                    this._cdDfStatus = value;
                    this.SendPropertyChanged("CdDfStatus");
                    this.OnCdDfStatusChanged();
                }
            }
        }

        /// <summary>
        /// This is the primary key, marked as generated by the database, but nullable here, so null
        /// means no key has been assigned yet.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> ID
        {
            get
            {
                return this._id;
            }
            set
            {
                // The comparison is lifted: null against null counts as equal, so the setter does
                // nothing, while null against 1 counts as a change and fires both events.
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_manDatOrID", Name="mandator_id", DbType="INTEGER", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> ManDatOrID
        {
            get
            {
                return this._manDatOrID;
            }
            set
            {
                // Example: changing the mandator id from 5 to null fires the hooks and both
                // events, with the name ManDatOrID.
                if ((this._manDatOrID != value))
                {
                    this.OnManDatOrIDChanging(value);
                    this.SendPropertyChanging();
                    this._manDatOrID = value;
                    this.SendPropertyChanged("ManDatOrID");
                    this.OnManDatOrIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migrationFileSize", Name="migration_filesize", DbType="INTEGER", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> MigrationFileSize
        {
            get
            {
                return this._migrationFileSize;
            }
            set
            {
                // Null against 0 counts as a change, so a size set to 0 on a new record still
                // raises both events.
                if ((this._migrationFileSize != value))
                {
                    this.OnMigrationFileSizeChanging(value);
                    this.SendPropertyChanging();
                    this._migrationFileSize = value;
                    this.SendPropertyChanged("MigrationFileSize");
                    this.OnMigrationFileSizeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migrationStatus", Name="migration_status", DbType="VARCHAR(20)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MigrationStatus
        {
            get
            {
                return this._migrationStatus;
            }
            set
            {
                if ((this._migrationStatus != value))
                {
                    this.OnMigrationStatusChanging(value);
                    this.SendPropertyChanging();
                    this._migrationStatus = value;
                    this.SendPropertyChanged("MigrationStatus");
                    this.OnMigrationStatusChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migrationType", Name="migration_type", DbType="VARCHAR(20)", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MigrationType
        {
            get
            {
                return this._migrationType;
            }
            set
            {
                if ((this._migrationType != value))
                {
                    this.OnMigrationTypeChanging(value);
                    this.SendPropertyChanging();
                    this._migrationType = value;
                    this.SendPropertyChanged("MigrationType");
                    this.OnMigrationTypeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migrationUploadEdAt", Name="migration_uploadedat", DbType="DATETIME", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.DateTime> MigrationUploadEdAt
        {
            get
            {
                return this._migrationUploadEdAt;
            }
            set
            {
                // The same Nullable<DateTime> comparison as the other time columns: an identical
                // upload time raises nothing.
                if ((this._migrationUploadEdAt != value))
                {
                    this.OnMigrationUploadEdAtChanging(value);
                    this.SendPropertyChanging();
                    this._migrationUploadEdAt = value;
                    this.SendPropertyChanged("MigrationUploadEdAt");
                    this.OnMigrationUploadEdAtChanged();
                }
            }
        }
        #endregion

        public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Mirrors the mandator's helper: the notice goes out only when a handler is attached, and
        /// always uses the shared empty-name arguments.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // Each call builds a new args object carrying the name passed by the setter, for
                // example "MigrationStatus".
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
