/*
 * Maps one client-app row for DbLinq, holding its scalar columns and its links to status, address,
 * contact, club and mandator rows. Each scalar setter does nothing when the value is unchanged.
 * Otherwise it raises PropertyChanging with empty-name args, stores the field, and raises
 * PropertyChanged with the property name. The four single-reference setters keep both ends in
 * step: they leave the old parent's child set, join the new parent's set and copy its ID into the
 * foreign key field. The two child sets get Attach and Detach callbacks in the constructor, so
 * parent and child setters call into each other and rely on their equality checks to stop.
 */
using System;

namespace ZalmeRo.Brokers.LinqToSQLite
{

	/// <summary>
	/// Row of main.fg_seltedor_clientapp. It points to two rows of the same status table through two
	/// separate keys: WorkFlowStatusID through FGSelteDorClientAppStatus, and LanreLorStatusID through
	/// FGSelteDorClientAppStatus1. Both change events are raised so that a change-tracking context can
	/// snapshot the row before any field is written.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_clientapp")]
	public class FGSelteDorClientApp
		: global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{

		/// <summary>
		/// One args object with an empty name is shared by every row and every setter, so a
		/// PropertyChanging listener learns which row is about to change but not which property.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Foreign key for FGSelteDorClubAddress, where null means no address. It is written either
		/// by AddressID or by the FGSelteDorClubAddress setter.
		/// </summary>
		private global::System.Nullable<int> _addressID;

		private string _cmClientID;

		/// <summary>
		/// Foreign key for FGSelteDorClubContact, where null means no contact. It is written either
		/// by ContactID or by the FGSelteDorClubContact setter.
		/// </summary>
		private global::System.Nullable<int> _contactID;

		/// <summary>
		/// This migration status ID and the finance one have no association in this class, so they
		/// are plain nullable ints with nothing kept in step.
		/// </summary>
		private global::System.Nullable<int> _contactMigrationStatusID;

		/// <summary>
		/// Foreign key behind FGSelteDorClientAppStatus1. That setter copies the status ID here, or
		/// null when the reference is cleared.
		/// </summary>
		private global::System.Nullable<int> _lanreLorStatusID;

		private global::System.Nullable<int> _financeMigrationStatusID;

		private int _id;

		private string _installationID;

		private int _isDeleted;

		private global::System.Nullable<System.DateTime> _lastAccessedAt;

		private global::System.Nullable<System.DateTime> _lastUpdated;

		private string _licenseID;

		private string _refreshToken;

		private string _userLanguage;

		/// <summary>
		/// Foreign key behind FGSelteDorClientAppStatus. That setter copies the status ID here, or
		/// null when the reference is cleared.
		/// </summary>
		private global::System.Nullable<int> _workFlowStatusID;

		/// <summary>
		/// Clubs whose ClientAppID equals this row's ID, per fk_fg_seltedor_club_1.
		/// </summary>
		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> _fgcRLxcLub;

		/// <summary>
		/// Mandators whose ClientAppID equals this row's ID, per fk_fg_seltedor_mandator_0.
		/// </summary>
		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> _fgcRLxmAnDatOr;

		/// <summary>
		/// Two references to the same status type, told apart only by the 1 suffix. The suffix does
		/// not match the same column on every type: on FGSelteDorClub the unsuffixed set follows
		/// LanreLorStatusID.
		/// </summary>
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus;

		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClientAppStatus> _fgcRLxcLientAppStatus1;
	
		/// <summary>
		/// Holds the loaded address. The association getter returns its Entity, and the setter
		/// swaps it.
		/// </summary>
		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubAddress> _fgcRLxcLubAddress;

		private global::DbLinq.Data.Linq.EntityRef<FGSelteDorClubContact> _fgcRLxcLubContact;

		public FGSelteDorClientApp()
		{
			// The attach and detach callbacks must be bound here, before any child is added.
			// Otherwise children in the set would keep a stale or null FGSelteDorClientApp reference.
			this._fgcRLxcLub = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub>(this.FGSelteDorClub_Attach, this.FGSelteDorClub_Detach);
			// The mandator set is bound the same way, so an added mandator is pointed back at this
			// row.
			this._fgcRLxmAnDatOr = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Attach, this.FGSelteDorManDatOr_Detach);
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_addressID", Name="address_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> AddressID
		{
			get
			{
				return this._addressID;
			}
			// Writing the key directly leaves the loaded FGSelteDorClientAppStatus, address or contact
			// reference unchanged. Use the association property when both must agree.
			set
			{
				// This is a lifted comparison on Nullable<int>. For example, null to 5 counts as a
				// change and fires both events, while null to null fires nothing.
				if ((this._addressID != value))
				{
					this.SendPropertyChanging();
					this._addressID = value;
					this.SendPropertyChanged("AddressID");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cmClientID", Name="cm_client_id", DbType="varchar(255)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string CmClientID
		{
			get
			{
				return this._cmClientID;
			}
			set
			{
				// String != compares contents, so setting an equal string held in a different
				// instance raises no events.
				if ((this._cmClientID != value))
				{
					this.SendPropertyChanging();
					this._cmClientID = value;
					this.SendPropertyChanged("CmClientID");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactID", Name="contact_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> ContactID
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
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contactMigrationStatusID", Name="contactmigration_status_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> ContactMigrationStatusID
		{
			get
			{
				return this._contactMigrationStatusID;
			}
			set
			{
				if ((this._contactMigrationStatusID != value))
				{
					this.SendPropertyChanging();
					this._contactMigrationStatusID = value;
					this.SendPropertyChanged("ContactMigrationStatusID");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lanreLorStatusID", Name="lanrelor_status_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> LanreLorStatusID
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
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_financeMigrationStatusID", Name="financemigration_status_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> FinanceMigrationStatusID
		{
			get
			{
				return this._financeMigrationStatusID;
			}
			set
			{
				if ((this._financeMigrationStatusID != value))
				{
					this.SendPropertyChanging();
					this._financeMigrationStatusID = value;
					this.SendPropertyChanged("FinanceMigrationStatusID");
				}
			}
		}

		/// <summary>
		/// Generated by the database on insert. Club and mandator sets match on ClientAppID = ID,
		/// and changing ID here does not rewrite the ClientAppID already held by children.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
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
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_installationID", Name="installation_id", DbType="varchar(255)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string InstallationID
		{
			get
			{
				return this._installationID;
			}
			set
			{
				if ((this._installationID != value))
				{
					this.SendPropertyChanging();
					this._installationID = value;
					this.SendPropertyChanged("InstallationID");
				}
			}
		}
	
		/// <summary>
		/// Held as an integer, not a bool. This class accepts any int and gives no meaning to
		/// particular values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isDeleted", Name="is_deleted", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int IsDeleted
		{
			get
			{
				return this._isDeleted;
			}
			set
			{
				if ((this._isDeleted != value))
				{
					this.SendPropertyChanging();
					this._isDeleted = value;
					this.SendPropertyChanged("IsDeleted");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastAccessedAt", Name="last_accessed_at", DbType="datetime", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<System.DateTime> LastAccessedAt
		{
			get
			{
				return this._lastAccessedAt;
			}
			set
			{
				if ((this._lastAccessedAt != value))
				{
					this.SendPropertyChanging();
					this._lastAccessedAt = value;
					this.SendPropertyChanged("LastAccessedAt");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastUpdated", Name="lastupdated", DbType="datetime", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<System.DateTime> LastUpdated
		{
			get
			{
				return this._lastUpdated;
			}
			set
			{
				if ((this._lastUpdated != value))
				{
					this.SendPropertyChanging();
					this._lastUpdated = value;
					this.SendPropertyChanged("LastUpdated");
				}
			}
		}
	
		/// <summary>
		/// CanBeNull=false only marks the mapped column as non-null. The setter itself accepts null
		/// like any other string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_licenseID", Name="license_id", DbType="varchar(255)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string LicenseID
		{
			get
			{
				return this._licenseID;
			}
			set
			{
				if ((this._licenseID != value))
				{
					this.SendPropertyChanging();
					this._licenseID = value;
					this.SendPropertyChanged("LicenseID");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_refreshToken", Name="refresh_token", DbType="varchar(255)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string RefreshToken
		{
			get
			{
				return this._refreshToken;
			}
			set
			{
				if ((this._refreshToken != value))
				{
					this.SendPropertyChanging();
					this._refreshToken = value;
					this.SendPropertyChanged("RefreshToken");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userLanguage", Name="user_language", DbType="varchar(10)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string UserLanguage
		{
			get
			{
				return this._userLanguage;
			}
			set
			{
				if ((this._userLanguage != value))
				{
					this.SendPropertyChanging();
					this._userLanguage = value;
					this.SendPropertyChanged("UserLanguage");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_workFlowStatusID", Name="workflow_status_id", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Nullable<int> WorkFlowStatusID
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
		/// Join runs from this row's ID to each club's ClientAppID, so clubs of a row whose ID is
		/// still 0 match on 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLub", OtherKey="ClientAppID", ThisKey="ID", Name="fk_fg_seltedor_club_1")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> FGSelteDorClub
		{
			get
			{
				return this._fgcRLxcLub;
			}
			set
			{
				// Assigning swaps the whole set object. Children in the old set get no detach
				// callback here, and the new set keeps whatever callbacks it was built with.
				this._fgcRLxcLub = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxmAnDatOr", OtherKey="ClientAppID", ThisKey="ID", Name="fk_fg_seltedor_mandator_0")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> FGSelteDorManDatOr
		{
			get
			{
				return this._fgcRLxmAnDatOr;
			}
			set
			{
				// Assigning swaps the whole set object, so the mandator callbacks bound in the
				// constructor apply only if the new set carries them.
				this._fgcRLxmAnDatOr = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus", OtherKey="ID", ThisKey="WorkFlowStatusID", Name="fk_fg_seltedor_clientapp_0", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClientAppStatus FGSelteDorClientAppStatus
		{
			get
			{
				return this._fgcRLxcLientAppStatus.Entity;
			}
			set
			{
				// This equality check is what ends the round trip with the status's attach and
				// detach callbacks, which assign this property again.
				if ((this._fgcRLxcLientAppStatus.Entity != value))
				{
					if ((this._fgcRLxcLientAppStatus.Entity != null))
					{
						global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientAppStatus previousFGCRLXClientAppStatus = this._fgcRLxcLientAppStatus.Entity;
						// Entity is cleared before Remove. When the old status's
						// FGSelteDorClientApp_Detach then sets this property to null, the check
						// above sees null == null and returns instead of looping.
						this._fgcRLxcLientAppStatus.Entity = null;
						previousFGCRLXClientAppStatus.FGSelteDorClientApp.Remove(this);
					}
					// Entity is set before Add. When the new status's FGSelteDorClientApp_Attach
					// assigns this same status back, the check above finds them equal and stops.
					this._fgcRLxcLientAppStatus.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClientApp.Add(this);
						// The key field is written directly, so no WorkFlowStatusID events fire.
						// For example, a status with ID 7 sets WorkFlowStatusID to 7, and an
						// unsaved status still at ID 0 sets it to 0.
						this._workFlowStatusID = value.ID;
					}
					else
					{
						// Clearing the reference also clears the key to null, so the row no longer
						// points at any status.
						this._workFlowStatusID = default(Nullable<int>);
					}
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientAppStatus1", OtherKey="ID", ThisKey="LanreLorStatusID", Name="fk_fg_seltedor_clientapp_1", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClientAppStatus FGSelteDorClientAppStatus1
		{
			get
			{
				return this._fgcRLxcLientAppStatus1.Entity;
			}
			// This works like the FGSelteDorClientAppStatus setter, but on LanreLorStatusID and the
			// status type's FGSelteDorClientApp1 set.
			set
			{
				if ((this._fgcRLxcLientAppStatus1.Entity != value))
				{
					if ((this._fgcRLxcLientAppStatus1.Entity != null))
					{
						global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientAppStatus previousFGCRLXClientAppStatus = this._fgcRLxcLientAppStatus1.Entity;
						this._fgcRLxcLientAppStatus1.Entity = null;
						previousFGCRLXClientAppStatus.FGSelteDorClientApp1.Remove(this);
					}
					this._fgcRLxcLientAppStatus1.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClientApp1.Add(this);
						// The LanreLorStatusID field is written directly, without its own change
						// events, just like the workflow key above.
						this._lanreLorStatusID = value.ID;
					}
					else
					{
						this._lanreLorStatusID = default(Nullable<int>);
					}
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubAddress", OtherKey="ID", ThisKey="AddressID", Name="fk_fg_seltedor_clientapp_2", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClubAddress FGSelteDorClubAddress
		{
			get
			{
				return this._fgcRLxcLubAddress.Entity;
			}
			set
			{
				// Uses the same order as FGSelteDorClientAppStatus: clear Entity, leave the old
				// address's set, set Entity, join the new set, then copy its ID into AddressID or
				// null.
				if ((this._fgcRLxcLubAddress.Entity != value))
				{
					if ((this._fgcRLxcLubAddress.Entity != null))
					{
						global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClubAddress previousFGCRLXClubAddress = this._fgcRLxcLubAddress.Entity;
						this._fgcRLxcLubAddress.Entity = null;
						previousFGCRLXClubAddress.FGSelteDorClientApp.Remove(this);
					}
					this._fgcRLxcLubAddress.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClientApp.Add(this);
						this._addressID = value.ID;
					}
					else
					{
						this._addressID = default(Nullable<int>);
					}
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLubContact", OtherKey="ID", ThisKey="ContactID", Name="fk_fg_seltedor_clientapp_3", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public FGSelteDorClubContact FGSelteDorClubContact
		{
			get
			{
				return this._fgcRLxcLubContact.Entity;
			}
			set
			{
				// Uses the same order again for the contact, and the ID copied ends up in
				// ContactID, or null when the contact is cleared.
				if ((this._fgcRLxcLubContact.Entity != value))
				{
					if ((this._fgcRLxcLubContact.Entity != null))
					{
						global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClubContact previousFGCRLXClubContact = this._fgcRLxcLubContact.Entity;
						this._fgcRLxcLubContact.Entity = null;
						previousFGCRLXClubContact.FGSelteDorClientApp.Remove(this);
					}
					this._fgcRLxcLubContact.Entity = value;
					if ((value != null))
					{
						value.FGSelteDorClientApp.Add(this);
						this._contactID = value.ID;
					}
					else
					{
						this._contactID = default(Nullable<int>);
					}
				}
			}
		}

		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	
		/// <summary>
		/// Does nothing when no one is subscribed. Setters call it before writing a field, and
		/// attach and detach callbacks call it before touching a child.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
	
		/// <summary>
		/// Unlike the changing event, each call allocates new args carrying the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	
		/// <summary>
		/// Runs when a club is added to _fgcRLxcLub. It raises the changing event on this parent,
		/// then hands the club this row through the club's own reference setter.
		/// </summary>
		private void FGSelteDorClub_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientApp = this;
		}
	
		/// <summary>
		/// Runs when a club leaves _fgcRLxcLub. It clears the club's reference through that club's
		/// setter.
		/// </summary>
		private void FGSelteDorClub_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientApp = null;
		}
	
		/// <summary>
		/// Does the same for mandators added to _fgcRLxmAnDatOr.
		/// </summary>
		private void FGSelteDorManDatOr_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientApp = this;
		}
	
		/// <summary>
		/// Does the same for mandators removed from _fgcRLxmAnDatOr.
		/// </summary>
		private void FGSelteDorManDatOr_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientApp = null;
		}
	
	}

}
