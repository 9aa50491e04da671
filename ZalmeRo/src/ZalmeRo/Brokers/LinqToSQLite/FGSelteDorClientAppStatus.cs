/*
 * Maps one status row that client apps, clubs and mandators point to through two separate key
 * columns each. ID, SortOrder and Status use the same compare-then-notify setters as the
 * client-app row. The constructor binds each of the six child sets to its own Attach and Detach
 * pair. Each pair writes either the child's FGSelteDorClientAppStatus or
 * FGSelteDorClientAppStatus1 reference. For a client app, that reference setter copies this row's
 * ID into WorkFlowStatusID or LanreLorStatusID.
 */
using System;

namespace ZalmeRo.Brokers.LinqToSQLite
{

	/// <summary>
	/// Row of main.fg_seltedor_clientapp_status. One status row can be referenced from client apps,
	/// clubs and mandators, each through two different key columns. That is why every child type
	/// has two sets here.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.fg_seltedor_clientapp_status")]
	public class FGSelteDorClientAppStatus
		: global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{
	
		/// <summary>
		/// A single empty-name args object is shared by all rows, so listeners cannot tell which
		/// property is about to change.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Children copy this value into their key when linked, so a status not yet given its
		/// generated ID hands them 0.
		/// </summary>
		private int _id;

		/// <summary>
		/// Stored only. Nothing in this class orders by it.
		/// </summary>
		private int _sortOrder;

		private string _status;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> _fgcRLxcLientApp;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> _fgcRLxcLientApp1;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> _fgcRLxcLub;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> _fgcRLxcLub1;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> _fgcRLxmAnDatOr;

		private global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> _fgcRLxmAnDatOr1;

		/// <summary>
		/// Each set must keep its own callback pair. Binding a set to the other pair would write
		/// the wrong reference, and so the wrong key, on every add or remove.
		/// </summary>
		public FGSelteDorClientAppStatus()
		{
			this._fgcRLxcLientApp = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp>(this.FGSelteDorClientApp_Attach, this.FGSelteDorClientApp_Detach);
			this._fgcRLxcLientApp1 = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp>(this.FGSelteDorClientApp1_Attach, this.FGSelteDorClientApp1_Detach);
			this._fgcRLxcLub = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub>(this.FGSelteDorClub_Attach, this.FGSelteDorClub_Detach);
			this._fgcRLxcLub1 = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub>(this.FGSelteDorClub1_Attach, this.FGSelteDorClub1_Detach);
			this._fgcRLxmAnDatOr = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr>(this.FGSelteDorManDatOr_Attach, this.FGSelteDorManDatOr_Detach);
			this._fgcRLxmAnDatOr1 = new global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr>(this.FGSelteDorManDatOr1_Attach, this.FGSelteDorManDatOr1_Detach);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int ID
		{
			get
			{
				return this._id;
			}
			// Changing ID does not update keys that children have already copied from it.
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
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sortOrder", Name="sort_order", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int SortOrder
		{
			get
			{
				return this._sortOrder;
			}
			set
			{
				if ((this._sortOrder != value))
				{
					this.SendPropertyChanging();
					this._sortOrder = value;
					this.SendPropertyChanged("SortOrder");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="varchar(45)", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string Status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this.SendPropertyChanging();
					this._status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}

		/// <summary>
		/// These are the client apps whose WorkFlowStatusID equals this ID. The matching reference
		/// on the client app is FGSelteDorClientAppStatus.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientApp", OtherKey="WorkFlowStatusID", ThisKey="ID", Name="fk_fg_seltedor_clientapp_0")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> FGSelteDorClientApp
		{
			get
			{
				return this._fgcRLxcLientApp;
			}
			set
			{
				// Swapping the set object bypasses the callbacks, so client apps in the old set
				// keep their WorkFlowStatusID unchanged.
				this._fgcRLxcLientApp = value;
			}
		}

		/// <summary>
		/// These are the client apps whose LanreLorStatusID equals this ID. The matching reference
		/// on the client app is FGSelteDorClientAppStatus1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLientApp1", OtherKey="LanreLorStatusID", ThisKey="ID", Name="fk_fg_seltedor_clientapp_1")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorClientApp> FGSelteDorClientApp1
		{
			get
			{
				return this._fgcRLxcLientApp1;
			}
			set
			{
				// Swapping the set object bypasses the callbacks, so client apps in the old set
				// keep their LanreLorStatusID unchanged.
				this._fgcRLxcLientApp1 = value;
			}
		}

		/// <summary>
		/// For clubs the suffixes run the other way. This unsuffixed set follows LanreLorStatusID,
		/// and FGSelteDorClub1 follows WorkFlowStatusID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLub", OtherKey="LanreLorStatusID", ThisKey="ID", Name="fk_fg_seltedor_club_2")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> FGSelteDorClub
		{
			get
			{
				return this._fgcRLxcLub;
			}
			set
			{
				// Swapping the set object leaves the clubs of the old set as they were.
				this._fgcRLxcLub = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxcLub1", OtherKey="WorkFlowStatusID", ThisKey="ID", Name="fk_fg_seltedor_club_3")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorClub> FGSelteDorClub1
		{
			get
			{
				return this._fgcRLxcLub1;
			}
			set
			{
				// Swapping the set object leaves the clubs of the old set as they were.
				this._fgcRLxcLub1 = value;
			}
		}

		/// <summary>
		/// For mandators the unsuffixed set follows LanreLorStatusID, and FGSelteDorManDatOr1 follows
		/// WorkFlowStatusID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxmAnDatOr", OtherKey="LanreLorStatusID", ThisKey="ID", Name="fk_fg_seltedor_mandator_1")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> FGSelteDorManDatOr
		{
			get
			{
				return this._fgcRLxmAnDatOr;
			}
			set
			{
				// Swapping the set object leaves the mandators of the old set as they were.
				this._fgcRLxmAnDatOr = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_fgcRLxmAnDatOr1", OtherKey="WorkFlowStatusID", ThisKey="ID", Name="fk_fg_seltedor_mandator_2")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::DbLinq.Data.Linq.EntitySet<FGSelteDorManDatOr> FGSelteDorManDatOr1
		{
			get
			{
				return this._fgcRLxmAnDatOr1;
			}
			set
			{
				// Swapping the set object leaves the mandators of the old set as they were.
				this._fgcRLxmAnDatOr1 = value;
			}
		}

		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	
		/// <summary>
		/// Called before every field write and before each attach or detach.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
	
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	
		/// <summary>
		/// Runs when a client app enters the workflow set. The client app's reference setter then
		/// leaves any previous status and copies this ID into its WorkFlowStatusID.
		/// </summary>
		private void FGSelteDorClientApp_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientApp entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = this;
		}
	
		/// <summary>
		/// The client app's setter sees a non-null reference, clears it and sets WorkFlowStatusID
		/// to null.
		/// </summary>
		private void FGSelteDorClientApp_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientApp entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = null;
		}
	
		/// <summary>
		/// This pair must target FGSelteDorClientAppStatus1, not FGSelteDorClientAppStatus. Otherwise the
		/// LanreLorStatusID set would change the workflow key instead.
		/// </summary>
		private void FGSelteDorClientApp1_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientApp entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = this;
		}
	
		/// <summary>
		/// Clearing FGSelteDorClientAppStatus1 sets the client app's LanreLorStatusID to null.
		/// </summary>
		private void FGSelteDorClientApp1_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClientApp entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = null;
		}
	
		/// <summary>
		/// _fgcRLxcLub is the LanreLorStatusID set, so this writes the club's unsuffixed reference.
		/// </summary>
		private void FGSelteDorClub_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = this;
		}
	
		private void FGSelteDorClub_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = null;
		}
	
		/// <summary>
		/// _fgcRLxcLub1 is the WorkFlowStatusID set, so this writes the club's reference with the 1
		/// suffix.
		/// </summary>
		private void FGSelteDorClub1_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = this;
		}
	
		private void FGSelteDorClub1_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorClub entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = null;
		}
	
		/// <summary>
		/// _fgcRLxmAnDatOr is the LanreLorStatusID set for mandators, so this writes the unsuffixed
		/// reference.
		/// </summary>
		private void FGSelteDorManDatOr_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = this;
		}
	
		private void FGSelteDorManDatOr_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus = null;
		}
	
		/// <summary>
		/// _fgcRLxmAnDatOr1 is the WorkFlowStatusID set for mandators, so this writes the reference
		/// with the 1 suffix.
		/// </summary>
		private void FGSelteDorManDatOr1_Attach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = this;
		}
	
		/// <summary>
		/// Clears the mandator's suffixed reference when it leaves _fgcRLxmAnDatOr1.
		/// </summary>
		private void FGSelteDorManDatOr1_Detach(global::ZalmeRo.Brokers.LinqToSQLite.FGSelteDorManDatOr entity)
		{
			this.SendPropertyChanging();
			entity.FGSelteDorClientAppStatus1 = null;
		}

	}

}
