/*
 * Maps each row of the main.fg_seltedor_club table to one object through System.Data.Linq mapping
 * attributes, with DbLinq EntityRef holders for six related rows. Column properties keep their
 * values in private fields. When a new value differs from the stored one, they raise
 * PropertyChanging before the write and PropertyChanged with the property name after it, so a
 * change tracker can notice edits. The association setters keep both sides of each link in step.
 * They move this club between the related objects' club lists and copy the related object's ID
 * into the matching key field, without raising change events for that key.
 */
namespace ZalmeRo.Brokers.LinqToSQLite
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.ComponentModel;

	/// <summary>
	/// Each public column property names its private field in Storage, and every column uses
	/// AutoSync.Never; key fields that also have an association are written both by their own
	/// setter and by the matching association setter below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_club")]
	public class FGSelteDorClub : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners learn that some member of this club is about to change but not which one, and
		/// no arguments object is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for the primary key; it is 0 on a new object until a value is set.
		/// </summary>
		private int _id;
		
		private string _clubTitle;
		
		private string _clubIdentifier;
		
		private string _foundingYear;
		
		private string _website;
		
#pragma warning disable 649
		/// <summary>
		/// The FGSelteDorOccupation setter also writes this field directly, so changes made through
		/// that link raise no PropertyChanging or PropertyChanged event.
		/// </summary>
		private System.Nullable<int> _occupation;
#pragma warning restore 649
		
		private System.Nullable<int> _clientAppID;
		
		/// <summary>
		/// This key and _lanreLorStatusID both refer to rows of the same status type, each through
		/// its own separate link.
		/// </summary>
		private System.Nullable<int> _workFlowStatusID;
		
#pragma warning disable 649
		private string _sysTeMlAnguage;
#pragma warning restore 649
		
		private System.Nullable<int> _lanreLorStatusID;
		
		private System.Nullable<int> _contactID;
		
		private System.Nullable<int> _addressID;
		
		private string _numberContacts;
		
		private string _correspondAnCeLanguage;
		
#pragma warning disable 649
		private System.Nullable<int> _bookedPackage;
#pragma warning restore 649
		
		private string _voucherCode;
		
		private string _bookedModules;

		/// <summary>
		/// One holder per foreign-key link; the association setters below are the only code here
		/// that changes their Entity values.
		/// </summary>
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorOccupation> _fgcRLxoCcupation;
		
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientApp> _fgcRLxcLientApp;
		
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus;
		
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus1;
		
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubContact> _fgcRLxcLubContact;
		
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubAddress> _fgcRLxcLubAddress;

		/// <summary>
		/// Only the six link holders are set here, each to its type's default; scalar fields keep
		/// the language defaults, so ID is 0 and every nullable key and string is null on a new
		/// club.
		/// </summary>
		public FGSelteDorClub()
		{
			this._fgcRLxoCcupation = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorOccupation>);
			this._fgcRLxcLientApp = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientApp>);
			this._fgcRLxcLientAppStatus = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus>);
			this._fgcRLxcLientAppStatus1 = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus>);
			this._fgcRLxcLubContact = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubContact>);
			this._fgcRLxcLubAddress = default(global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubAddress>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_addressID", AutoSync=AutoSync.Never, DbType="integer", Name="address_id")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<int> AddressID
		{
			get
			{
				return this._addressID;
			}
			set
			{
				// The lifted != on int? treats two nulls as equal and null versus a number as
				// different, so assigning null to a null key raises nothing, while changing null
				// to 5 raises both events.
				if ((this._addressID != value))
				{
					// PropertyChanging goes out before the field changes and PropertyChanged
					// after, so a listener can capture the old state first; every column setter
					// here uses the same order.
					this.SendPropertyChanging();
					this._addressID = value;
					this.SendPropertyChanged("AddressID");
				}
			}
		}
		
		/// <summary>
		/// The varchar(255) length is declared only in the mapping; the setter neither trims nor
		/// checks length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bookedModules", AutoSync=AutoSync.Never, DbType="varchar(255)", Name="booked_modules")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string BookedModules
		{
			get
			{
				return this._bookedModules;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in another
				// instance raises no events.
				if ((this._bookedModules != value))
				{
					this.SendPropertyChanging();
					this._bookedModules = value;
					this.SendPropertyChanged("BookedModules");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bookedPackage", AutoSync=AutoSync.Never, DbType="integer", Name="booked_package")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<int> BookedPackage
		{
			get
			{
				return this._bookedPackage;
			}
			set
			{
				if ((this._bookedPackage != value))
				{
					this.SendPropertyChanging();
					this._bookedPackage = value;
					this.SendPropertyChanged("BookedPackage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientAppID", AutoSync=AutoSync.Never, DbType="integer", Name="clientapp_id")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<int> ClientAppID
		{
			get
			{
				return this._clientAppID;
			}
			set
			{
				if ((this._clientAppID != value))
				{
					this.SendPropertyChanging();
					this._clientAppID = value;
					this.SendPropertyChanged("ClientAppID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clubIdentifier", AutoSync=AutoSync.Never, DbType="varchar(100)", Name="club_identifier")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string ClubIdentifier
		{
			get
			{
				return this._clubIdentifier;
			}
			set
			{
				if ((this._clubIdentifier != value))
				{
					this.SendPropertyChanging();
					this._clubIdentifier = value;
					this.SendPropertyChanged("ClubIdentifier");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks club_title as required in the mapping, yet the setter accepts null
		/// and raises the events like any other change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clubTitle", AutoSync=AutoSync.Never, DbType="varchar(255)", Name="club_title", CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string ClubTitle
		{
			get
			{
				return this._clubTitle;
			}
			set
			{
				if ((this._clubTitle != value))
				{
					this.SendPropertyChanging();
					this._clubTitle = value;
					this.SendPropertyChanged("ClubTitle");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactID", AutoSync=AutoSync.Never, DbType="integer", Name="contact_id")]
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
					this.SendPropertyChanging();
					this._contactID = value;
					this.SendPropertyChanged("ContactID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_correspondAnCeLanguage", AutoSync=AutoSync.Never, DbType="varchar(255)", Name="correspondance_language")]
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
					this.SendPropertyChanging();
					this._correspondAnCeLanguage = value;
					this.SendPropertyChanged("CorrespondAnCeLanguage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lanreLorStatusID", AutoSync=AutoSync.Never, DbType="integer", Name="lanrelor_status_id")]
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
					this.SendPropertyChanging();
					this._lanreLorStatusID = value;
					this.SendPropertyChanged("LanreLorStatusID");
				}
			}
		}
		
		/// <summary>
		/// The founding year is stored as text of up to twenty characters, so no numeric range is
		/// checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_foundingYear", AutoSync=AutoSync.Never, DbType="varchar(20)", Name="founding_year")]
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
					this.SendPropertyChanging();
					this._foundingYear = value;
					this.SendPropertyChanged("FoundingYear");
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey and IsDbGenerated mark id as the key the database assigns; the setter still
		/// accepts any value and signals the change like the other columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.Never, DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, Name="id", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberContacts", AutoSync=AutoSync.Never, DbType="varchar(50)", Name="number_contacts")]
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
					this.SendPropertyChanging();
					this._numberContacts = value;
					this.SendPropertyChanged("NumberContacts");
				}
			}
		}
		
		/// <summary>
		/// Occupation holds only the key. Setting it directly does not update the FGSelteDorOccupation
		/// reference, which changes only through its own setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_occupation", AutoSync=AutoSync.Never, DbType="integer", Name="occupation")]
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
					this.SendPropertyChanging();
					this._occupation = value;
					this.SendPropertyChanged("Occupation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sysTeMlAnguage", AutoSync=AutoSync.Never, DbType="varchar(10)", Name="systemlanguage")]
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
					this.SendPropertyChanging();
					this._sysTeMlAnguage = value;
					this.SendPropertyChanged("SysTeMLanguage");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_voucherCode", AutoSync=AutoSync.Never, DbType="varchar(50)", Name="vouchercode")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string VoucherCode
		{
			get
			{
				return this._voucherCode;
			}
			set
			{
				if ((this._voucherCode != value))
				{
					this.SendPropertyChanging();
					this._voucherCode = value;
					this.SendPropertyChanged("VoucherCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_website", AutoSync=AutoSync.Never, DbType="varchar(50)", Name="website")]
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
					this.SendPropertyChanging();
					this._website = value;
					this.SendPropertyChanged("Website");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_workFlowStatusID", AutoSync=AutoSync.Never, DbType="integer", Name="workflow_status_id")]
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
					this.SendPropertyChanging();
					this._workFlowStatusID = value;
					this.SendPropertyChanged("WorkFlowStatusID");
				}
			}
		}
		
		/// <summary>
		/// ThisKey names Occupation on this club and OtherKey the ID of FGSelteDorOccupation, so
		/// the link holds when those two values match.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxoCcupation", OtherKey="ID", ThisKey="Occupation", Name="fk_fg_seltedor_club_0", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorOccupation FGSelteDorOccupation
		{
			get
			{
				return this._fgcRLxoCcupation.Entity;
			}
			set
			{
				FGSelteDorOccupation previousValue = this._fgcRLxoCcupation.Entity;
				// The casts to object make this a reference comparison, so a different instance
				// with equal data still counts as a new link, and assigning the instance already
				// held does nothing.
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						// The holder is emptied before Remove, so any call back into this setter
						// during Remove sees null as the current link rather than the old
						// occupation.
						this._fgcRLxoCcupation.Entity = null;
						previousValue.FGSelteDorClub.Remove(this);
					}
					// Example: moving from an occupation with ID 3 to one with ID 7 takes the club
					// out of the first list, adds it to the second and sets _occupation to 7; the
					// key write skips the Occupation setter, so no change event fires for it.
					this._fgcRLxoCcupation.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub.Add(this);
						this._occupation = value.ID;
					}
					else
					{
						// Assigning null unlinks the club and clears the key as well, again
						// without change events.
						this._occupation = default(Nullable<int>);
					}
				}
			}
		}
		
		/// <summary>
		/// Same two-sided update as the occupation link, with ClientAppID as the key and the client
		/// app's FGSelteDorClub list as the other side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientApp", OtherKey="ID", ThisKey="ClientAppID", Name="fk_fg_seltedor_club_1", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClientApp FGSelteDorClientApp
		{
			get
			{
				return this._fgcRLxcLientApp.Entity;
			}
			set
			{
				FGSelteDorClientApp previousValue = this._fgcRLxcLientApp.Entity;
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						this._fgcRLxcLientApp.Entity = null;
						previousValue.FGSelteDorClub.Remove(this);
					}
					this._fgcRLxcLientApp.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub.Add(this);
						// The client app's ID is copied once at assignment; if it changes later,
						// ClientAppID here is not updated.
						this._clientAppID = value.ID;
					}
					else
					{
						this._clientAppID = default(Nullable<int>);
					}
				}
			}
		}
		
		/// <summary>
		/// This link and FGSelteDorClientAppStatus1 both point at FGSelteDorClientAppStatus. This one is
		/// keyed by LanreLorStatusID and kept in the status's FGSelteDorClub list.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus", OtherKey="ID", ThisKey="LanreLorStatusID", Name="fk_fg_seltedor_club_2", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClientAppStatus FGSelteDorClientAppStatus
		{
			get
			{
				return this._fgcRLxcLientAppStatus.Entity;
			}
			set
			{
				FGSelteDorClientAppStatus previousValue = this._fgcRLxcLientAppStatus.Entity;
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						this._fgcRLxcLientAppStatus.Entity = null;
						previousValue.FGSelteDorClub.Remove(this);
					}
					this._fgcRLxcLientAppStatus.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub.Add(this);
						// Only LanreLorStatusID changes here; WorkFlowStatusID and the other
						// status link stay as they were, even when both point at the same status.
						this._lanreLorStatusID = value.ID;
					}
					else
					{
						this._lanreLorStatusID = default(Nullable<int>);
					}
				}
			}
		}
		
		/// <summary>
		/// This link is keyed by WorkFlowStatusID and kept in the status's FGSelteDorClub1 list, not
		/// FGSelteDorClub. Swapping the list names would file the club under the wrong status role.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus1", OtherKey="ID", ThisKey="WorkFlowStatusID", Name="fk_fg_seltedor_club_3", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClientAppStatus FGSelteDorClientAppStatus1
		{
			get
			{
				return this._fgcRLxcLientAppStatus1.Entity;
			}
			set
			{
				FGSelteDorClientAppStatus previousValue = this._fgcRLxcLientAppStatus1.Entity;
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						this._fgcRLxcLientAppStatus1.Entity = null;
						previousValue.FGSelteDorClub1.Remove(this);
					}
					this._fgcRLxcLientAppStatus1.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub1.Add(this);
						// Only WorkFlowStatusID is written, directly and without change events.
						this._workFlowStatusID = value.ID;
					}
					else
					{
						this._workFlowStatusID = default(Nullable<int>);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the contact link, keyed by ContactID and listed in the contact's
		/// FGSelteDorClub collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubContact", OtherKey="ID", ThisKey="ContactID", Name="fk_fg_seltedor_club_4", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClubContact FGSelteDorClubContact
		{
			get
			{
				return this._fgcRLxcLubContact.Entity;
			}
			set
			{
				FGSelteDorClubContact previousValue = this._fgcRLxcLubContact.Entity;
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						this._fgcRLxcLubContact.Entity = null;
						previousValue.FGSelteDorClub.Remove(this);
					}
					this._fgcRLxcLubContact.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub.Add(this);
						// The contact's ID is read at assignment time, so a contact whose ID is
						// still unset gives ContactID that value too.
						this._contactID = value.ID;
					}
					else
					{
						this._contactID = default(Nullable<int>);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern for the address link, keyed by AddressID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress", OtherKey="ID", ThisKey="AddressID", Name="fk_fg_seltedor_club_5", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClubAddress FGSelteDorClubAddress
		{
			get
			{
				return this._fgcRLxcLubAddress.Entity;
			}
			set
			{
				FGSelteDorClubAddress previousValue = this._fgcRLxcLubAddress.Entity;
				if (((object)previousValue != (object)value))
				{
					if ((previousValue != null))
					{
						this._fgcRLxcLubAddress.Entity = null;
						previousValue.FGSelteDorClub.Remove(this);
					}
					this._fgcRLxcLubAddress.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClub.Add(this);
						// Example: linking an address with ID 12 sets AddressID to 12 and adds
						// this club to that address's FGSelteDorClub list.
						this._addressID = value.ID;
					}
					else
					{
						this._addressID = default(Nullable<int>);
					}
				}
			}
		}

        /// <summary>
        /// Raised with the shared empty-name arguments before any column setter changes a value;
        /// the association setters raise it for no key they write.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
		
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Virtual so a subclass can replace how the notice is sent; with no subscriber it does
        /// nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
        
        /// <summary>
        /// The name passed is the property name, such as "AddressID", not the column name
        /// "address_id"; a new arguments object is built for each change.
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
