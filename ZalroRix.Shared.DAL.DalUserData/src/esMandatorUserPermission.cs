/*
 * An abstract EntitySpaces entity for one permission row, keyed by three Int32 columns:
 * MandatorId, UserId and PermissionEnum. LoadByPrimaryKey takes either the dynamic-query path
 * through MandatorUserPermissionQuery or the spLoadByPrimaryKey stored procedure. The connection's
 * access type or an explicit argument decides which. Properties read and write columns through the
 * base Int32 accessors, using MandatorUserPermissionMetadata column names. SetProperty sends text
 * and null through the nested esStrings converters and typed values through the properties. Query
 * and Load share one query field, and InitQuery binds it to this entity's load callback and
 * connection.
 */
using System;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esMandatorUserPermission : esEntity
	{

		/// <summary>
		/// Cached MandatorUser reference. The MandatorId and UserId setters set it to null whenever
		/// either value changes.
		/// </summary>
		[System.CLSCompliant(false)]
		protected internal MandatorUser _UpToMandatorUserByMandatorId;

		/// <summary>
		/// Created on demand by str(). Since it is not serialized, it is null after deserialization
		/// and str() builds it again.
		/// </summary>
		[NonSerialized]
		private esMandatorUserPermission.esStrings esstrings;

		public esMandatorUserPermission()
		{

		}

		/// <summary>
		/// Any access type other than DynamicSQL takes the stored-procedure path.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 mandatorId, System.Int32 userId, System.Int32 permissionEnum)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, userId, permissionEnum);
	        else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, userId, permissionEnum);
		}
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 mandatorId, System.Int32 userId, System.Int32 permissionEnum)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(mandatorId, userId, permissionEnum);
	        else
				return LoadByPrimaryKeyStoredProcedure(mandatorId, userId, permissionEnum);
		}

		private bool LoadByPrimaryKeyDynamic(System.Int32 mandatorId, System.Int32 userId, System.Int32 permissionEnum)
		{
			MandatorUserPermissionQuery query = new MandatorUserPermissionQuery();
			// The three conditions together select the row by its full key.
			query.Where(query.MandatorId == mandatorId, query.UserId == userId, query.PermissionEnum == permissionEnum);
			return this.Load(query);
		}

		/// <summary>
		/// The parameter names must match the stored procedure's parameter names.
		/// es.spLoadByPrimaryKey supplies the procedure name from the provider metadata.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 mandatorId, System.Int32 userId, System.Int32 permissionEnum)
		{
			esParameters parms = new esParameters();
			parms.Add("MandatorId", mandatorId);
			parms.Add("UserId", userId);
			parms.Add("PermissionEnum", permissionEnum);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
        public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// The cache reset and both notifications happen only when SetSystemInt32 returns
				// true; otherwise nothing is raised.
				if(base.SetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.MandatorId, value))
				{
					this._UpToMandatorUserByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorUserByMandatorId");
					OnPropertyChanged("MandatorId");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
        public virtual System.Nullable<System.Int32> UserId
		{
			get
			{
				return base.GetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.UserId);
			}
			
			set
			{
				if(base.SetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.UserId, value))
				{
					// As with MandatorId, a change here also clears the cached MandatorUser and
					// notifies listeners for it.
					this._UpToMandatorUserByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorUserByMandatorId");
					OnPropertyChanged("UserId");
				}
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
        public virtual System.Nullable<System.Int32> PermissionEnum
		{
			get
			{
				return base.GetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.PermissionEnum);
			}
			
			set
			{
				// Unlike the two key setters, this one leaves the cached MandatorUser untouched.
				if(base.SetSystemInt32(MandatorUserPermissionMetadata.ColumnNames.PermissionEnum, value))
				{
					OnPropertyChanged("PermissionEnum");
				}
			}
		}
		
	
		#region ***** DynamicQuery methods *****

        #region Obsolete
        #endregion //Obsolete

        #endregion //DynamicQuery methods
		
		#region IEnumerable<> Members

		#endregion //IEnumerable<> Members

		#region IHavePersistentData Members
		
		/// <summary>
		/// Every key must be a string, or the foreach cast throws InvalidCastException. If a later
		/// name is unknown, SetProperty throws and the values set before it stay applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Lookup order: a property name from the metadata, then a column the base entity holds
		/// outside the metadata, else an exception.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null or string value goes through the string converters; a null or empty
				// string clears the column.
				if (value == null || value is string)
				{
					switch (name)
					{
							
						case "MandatorId" : this.str().MandatorId = (string)value; break;							
						case "UserId" : this.str().UserId = (string)value; break;							
						case "PermissionEnum" : this.str().PermissionEnum = (string)value; break;							
						default: break;
					}
				}
				else
				{
					switch (name)
					{
						
						// Null never reaches this branch. A non-Int32 value such as the long 5L
						// leaves the column unchanged, yet MandatorId's change notification still
						// fires.
						case "MandatorId" : 
						
							if (value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("MandatorId");
							break;
						
						case "UserId" : 
						
							if (value == null || value is System.Int32)
								this.UserId = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("UserId");
							break;
						
						case "PermissionEnum" : 
						
							if (value == null || value is System.Int32)
								this.PermissionEnum = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("PermissionEnum");
							break;
						default:
							break;
					}
				}
			}
			else if (base.ContainsColumn(name))
			{
				// Covers columns held by the entity but not described in the metadata.
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}		
		
		/// <summary>
		/// Sets the esStrings object for use in overloaded Convert.To(String) calls.
		/// Meant for internal use.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}
		#endregion //IHavePersistentData Members

		#region IHaveAuditTrail Members

		#endregion //IHaveAuditTrail Members

		#region Object overrides
								
		#endregion //Object overrides

		#region IDynamicQuery members
		/// <summary>
		/// Every instance shares the one singleton from MandatorUserPermissionMetadata.
		/// </summary>
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return MandatorUserPermissionMetadata.Meta(); }
		}

		/// <summary>
		/// Kept out of data-contract serialization.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		MandatorUserPermissionQuery query;
		public MandatorUserPermissionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorUserPermissionQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}
		
		/// <summary>
		/// Replaces the stored query, so later reads of Query return the one passed here.
		/// </summary>
		public bool Load(MandatorUserPermissionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// OnLoadDelegate hands loaded data back to this entity; a connection already set on the
		/// query is kept and only a missing one is filled in.
		/// </summary>
		protected void InitQuery(MandatorUserPermissionQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		#endregion
		
		#region StringPropertyNames
		public sealed class esStrings
		{
			public esStrings(esMandatorUserPermission entity)
			{
				this.entity = entity;
			}

			public string MandatorId
			{
				get
				{
					// Boxing a null Nullable gives null and Convert.ToString(null) returns an
					// empty string, so an unset MandatorId reads as "".
					object o = this.entity.MandatorId;
					return Convert.ToString(o);
				}
				
				set
				{
                    // Null or empty text clears the value; Convert.ToInt32 throws FormatException or
                    // OverflowException for text outside the Int32 range, for example
                    // "3000000000".
                    if (value == null || value.Length == 0)
                        this.entity.MandatorId = null;
                    else
                        this.entity.MandatorId = (System.Nullable<System.Int32>)System.Convert.ToInt32(value);
				}
			}
			
			public string UserId
			{
				get
				{
					object o = this.entity.UserId;
					return Convert.ToString(o);
				}
				
				set
				{
                    if (value == null || value.Length == 0)
                        this.entity.UserId = null;
                    else
                        this.entity.UserId = (System.Nullable<System.Int32>)System.Convert.ToInt32(value);
				}
			}
			
			public string PermissionEnum
			{
				get
				{
					object o = this.entity.PermissionEnum;
					return Convert.ToString(o);
				}
				
				set
				{
                    if (value == null || value.Length == 0)
                        this.entity.PermissionEnum = null;
                    else
                        this.entity.PermissionEnum = (System.Nullable<System.Int32>)System.Convert.ToInt32(value);
				}
			}
			

			/// <summary>
			/// The entity whose typed properties these string properties read and write.
			/// </summary>
			private esMandatorUserPermission entity;
		}
		#endregion
	}
}
