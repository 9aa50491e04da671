/*
 * A LINQ to SQL mapped row of table main.MemberTypeSTVLink, holding the DSN key, the DSN_Member
 * and DSN_MemberTypeSTV keys, and the EINTRITT and AUSTRITT text columns. Each mapped setter
 * raises PropertyChanging and then PropertyChanged, and only when the value actually changes. The
 * unattributed alias properties at the end read the same fields and set them through the mapped
 * properties. Attribute-based column mapping, such as SqliteImportHandler's, skips these aliases.
 */
namespace SELLAZA.DataMigration.DB {
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.Diagnostics;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.MemberTypeSTVLink")]
	public class MemberTypeSTVLink : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One shared instance with an empty property name is sent with every PropertyChanging
		/// event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<int> _dsn;
		
		private System.Nullable<int> _dsn_member;
		
		private System.Nullable<int> _dsn_membertypeSTV;

		private string _eintritt;

		private string _austritt;

		public MemberTypeSTVLink() {
		}
		
		/// <summary>
		/// The primary key is generated by the database. AutoSync.Never means the generated value
		/// is not read back into this property after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsn", Name="DSN", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> DSN {
			get {
				return this._dsn;
			}
			set {
				// Assigning the current value raises no events. Nullable comparison treats two
				// nulls as equal.
				if ((this._dsn != value)) {
					this.SendPropertyChanging();
					this._dsn = value;
					this.SendPropertyChanged("DSN");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsn_member", Name="DSN_Member", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> DSNMember
		{
			get => _dsn_member;
			set {
				if (_dsn_member != value) {
					SendPropertyChanging();
					_dsn_member = value;
					// The notified name is the column name DSN_Member, not the property name
					// DSNMember.
					SendPropertyChanged("DSN_Member");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dsn_membertypeSTV", Name="DSN_MemberTypeSTV", DbType="INTEGER", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> DSNMemberTypeSTV{
			get => _dsn_membertypeSTV;
			set {
				if (_dsn_membertypeSTV != value) {
					SendPropertyChanging();
					_dsn_membertypeSTV = value;
					// The notified name is the column name DSN_MemberTypeSTV, not the property
					// name.
					SendPropertyChanged("DSN_MemberTypeSTV");
				}
			}
		}

		[Column(Storage = "_eintritt", Name = "EINTRITT", DbType = "TEXT", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string EINTRITT {
			get => _eintritt;
			set {
				if (_eintritt != value) {
					SendPropertyChanging();
					_eintritt = value;
					SendPropertyChanged("EINTRITT");
				}
			}
		}

		[Column(Storage = "_austritt", Name = "AUSTRITT", DbType = "TEXT", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string AUSTRITT {
			get => _austritt;
			set {
				if (_austritt != value) {
					SendPropertyChanging();
					_austritt = value;
					SendPropertyChanged("AUSTRITT");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// An alias over the DSNMember field. Its setter routes through DSNMember, so change
		/// notifications still fire.
		/// </summary>
		public System.Nullable<int> DSN_Member
		{
			get => _dsn_member;
			set => DSNMember = value;
		}

		public System.Nullable<int> DSN_MemberTypeSTV
		{
			get => _dsn_membertypeSTV;
			set => DSNMemberTypeSTV = value;
		}

		/// <summary>
		/// An alias for EINTRITT that sets through the mapped property.
		/// </summary>
		public string Eintritt
		{
			get => _eintritt;
			set => EINTRITT = value;
		}

		/// <summary>
		/// An alias for AUSTRITT under the name Ausritt, setting through the mapped property.
		/// </summary>
		public string Ausritt
		{
			get => _austritt;
			set => AUSTRITT = value;
		}
	}
}
