/*
 * Maps one contact row to an object that reports each edit and keeps its child rows pointing back
 * at it. Column setters compare against the stored value and, only on a real change, raise
 * PropertyChanging, write the field and raise PropertyChanged with the property name. Three child
 * sets for client apps, clubs and mandators are created in the constructor with add and remove
 * callbacks. Each callback raises PropertyChanging on this contact and then sets the child's
 * FGSelteDorClubContact reference to this contact or to null.
 */
using System;
using System.Data;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace ZalmeRo.Brokers.LinqToSQLite {
	/// <summary>
	/// Entity for one row of main.fg_seltedor_club_contact. Clubs, client apps and mandators refer to
	/// it through their ContactID. It has no outgoing foreign keys, so every association here is a
	/// one-to-many child set.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_club_contact")]
	public class FGSelteDorClubContact : object, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Shared args with an empty name, used for every PropertyChanging raise, so that notice
        /// never names the property; built once instead of per edit.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs("");

        private string _details;

        private string _email;

        private string _faxNumber;

        private string _firstName;

        private string _gender;

        private int _id;

        private string _lastName;

        private string _mobileNumber;

        private string _password;

        private string _salutation;

        /// <summary>
        /// Children whose ContactID matches this ID; the constructor wires each set to the Attach
        /// and Detach methods at the end of the class.
        /// </summary>
        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> _fgcRLxcLientApp;

        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> _fgcRLxcLub;

        private global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> _fgcRLxmAnDatOr;

        public FGSelteDorClubContact()
        {
            // Built here rather than on first use, so the getters below return null only if a
            // caller assigns null.
            this._fgcRLxcLientApp = new EntitySet<FGSelteDorClientApp>(new Action<FGSelteDorClientApp>(this.FGSelteDorClientApp_Attach), new Action<FGSelteDorClientApp>(this.FGSelteDorClientApp_Detach));
            this._fgcRLxcLub = new EntitySet<FGSelteDorClub>(new Action<FGSelteDorClub>(this.FGSelteDorClub_Attach), new Action<FGSelteDorClub>(this.FGSelteDorClub_Detach));
            this._fgcRLxmAnDatOr = new EntitySet<FGSelteDorManDatOr>(new Action<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Attach), new Action<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Detach));
        }

        /// <summary>
        /// longtext is the only unbounded text column here; the other text columns are varchar with
        /// declared sizes from 10 to 255.
        /// </summary>
        [Column(Storage="_details", Name="details", DbType="longtext", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Details
        {
            get
            {
                return this._details;
            }
            set
            {
                // String != compares text: setting the same text again raises nothing, while null
                // and "" differ and do raise both events.
                if ((this._details != value))
                {
                    this.SendPropertyChanging();
                    this._details = value;
                    this.SendPropertyChanged("Details");
                }
            }
        }

        [Column(Storage="_email", Name="email", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Email
        {
            get
            {
                return this._email;
            }
            set
            {
                if ((this._email != value))
                {
                    this.SendPropertyChanging();
                    this._email = value;
                    this.SendPropertyChanged("Email");
                }
            }
        }

        [Column(Storage="_faxNumber", Name="fax_number", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string FaxNumber
        {
            get
            {
                return this._faxNumber;
            }
            set
            {
                if ((this._faxNumber != value))
                {
                    this.SendPropertyChanging();
                    this._faxNumber = value;
                    this.SendPropertyChanged("FaxNumber");
                }
            }
        }

        [Column(Storage="_firstName", Name="firstname", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                if ((this._firstName != value))
                {
                    this.SendPropertyChanging();
                    this._firstName = value;
                    this.SendPropertyChanged("FirstName");
                }
            }
        }

        [Column(Storage="_gender", Name="gender", DbType="varchar(10)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Gender
        {
            get
            {
                return this._gender;
            }
            set
            {
                if ((this._gender != value))
                {
                    this.SendPropertyChanging();
                    this._gender = value;
                    this.SendPropertyChanged("Gender");
                }
            }
        }

        /// <summary>
        /// Primary key, marked as filled by the database; it is the ThisKey for all three child
        /// sets, and editing it here does not alter any child's ContactID.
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

        [Column(Storage="_lastName", Name="lastname", DbType="varchar(50)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                if ((this._lastName != value))
                {
                    this.SendPropertyChanging();
                    this._lastName = value;
                    this.SendPropertyChanged("LastName");
                }
            }
        }

        [Column(Storage="_mobileNumber", Name="mobile_number", DbType="varchar(20)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string MobileNumber
        {
            get
            {
                return this._mobileNumber;
            }
            set
            {
                if ((this._mobileNumber != value))
                {
                    this.SendPropertyChanging();
                    this._mobileNumber = value;
                    this.SendPropertyChanged("MobileNumber");
                }
            }
        }

        [Column(Storage="_password", Name="password", DbType="varchar(255)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                if ((this._password != value))
                {
                    this.SendPropertyChanging();
                    this._password = value;
                    this.SendPropertyChanged("Password");
                }
            }
        }

        [Column(Storage="_salutation", Name="salutation", DbType="varchar(255)", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Salutation
        {
            get
            {
                return this._salutation;
            }
            set
            {
                if ((this._salutation != value))
                {
                    this.SendPropertyChanging();
                    this._salutation = value;
                    this.SendPropertyChanged("Salutation");
                }
            }
        }

        [Association(Storage="_fgcRLxcLientApp", OtherKey="ContactID", ThisKey="ID", Name="fk_fg_seltedor_clientapp_3")]
        [DebuggerNonUserCode()]
        public EntitySet<FGSelteDorClientApp> FGSelteDorClientApp
        {
            get
            {
                return this._fgcRLxcLientApp;
            }
            set
            {
                // Replacing a set leaves the constructor's callbacks behind with the old instance
                // and raises no change events.
                this._fgcRLxcLientApp = value;
            }
        }

        [Association(Storage="_fgcRLxcLub", OtherKey="ContactID", ThisKey="ID", Name="fk_fg_seltedor_club_4")]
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

        [Association(Storage="_fgcRLxmAnDatOr", OtherKey="ContactID", ThisKey="ID", Name="fk_fg_seltedor_mandator_3")]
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

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Creates fresh args on each call, carrying the public property name such as "Email", so
        /// listeners can tell which value changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises changing on this contact first, then lets the client app's own setter take the
        /// reference, so the changing notice comes ahead of any edit the child makes.
        /// </summary>
        private void FGSelteDorClientApp_Attach(FGSelteDorClientApp entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = this;
        }

        /// <summary>
        /// Removal: the client app's reference is set to null, and its own setter decides what
        /// becomes of its ContactID.
        /// </summary>
        private void FGSelteDorClientApp_Detach(FGSelteDorClientApp entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = null;
        }

        /// <summary>
        /// Same two steps for a club added to FGSelteDorClub.
        /// </summary>
        private void FGSelteDorClub_Attach(FGSelteDorClub entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = this;
        }

        /// <summary>
        /// Club removal counterpart; the club ends with a null FGSelteDorClubContact.
        /// </summary>
        private void FGSelteDorClub_Detach(FGSelteDorClub entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = null;
        }

        /// <summary>
        /// Mandator counterpart of the add callbacks above.
        /// </summary>
        private void FGSelteDorManDatOr_Attach(FGSelteDorManDatOr entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = this;
        }

        /// <summary>
        /// Mandator removal: changing is raised on this contact before the mandator's reference is
        /// cleared.
        /// </summary>
        private void FGSelteDorManDatOr_Detach(FGSelteDorManDatOr entity)
        {
            this.SendPropertyChanging();
            entity.FGSelteDorClubContact = null;
        }
    }
}
