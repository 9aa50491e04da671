using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;	

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Generated base entity for the User table. Typed properties read and write column values, and
	/// esStrings exposes the same values converted to and from strings.
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esUser : esEntity
	{		
		public esUser()
		{

		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity by primary key using dynamic SQL or a stored procedure depending 
		///  upon how EntitySpaces was configured and generated.
		/// </remarks>
		/// <param name="userId">PK value for User</param>
		/// <returns>
		/// Returns true if the entity is successfully loaded from the database
		/// otherwise false.  You should use the EntityState property when false
		/// is returned to determine if the object was not found (EntityState.Deleted)
		/// or another concurrency related reason.
		/// </returns>
		public virtual bool LoadByPrimaryKey(System.Int32 userId)
		{			
			// The access type comes from the connection configuration. Any value other than
			// DynamicSQL selects the stored procedure path.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(userId);
			else
				return LoadByPrimaryKeyStoredProcedure(userId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity by primary key using dynamic SQL or a stored procedure depending 
		///  upon how EntitySpaces was configured and generated.
		/// </remarks>
		/// <param name="sqlAccessType">An overriding <see cref="esSqlAccessType"/> that instructs the method to use DynamicSQL (esSqlAccessType.DynamicSQL) or a stored procedure (esSqlAccessType.StoredProcedure) when querying the database.</param>
		/// <param name="userId">PK value for User</param>
		/// <returns>
		/// Returns true if the entity is successfully loaded from the database
		/// otherwise false.  You should use the EntityState property when false
		/// is returned to determine if the object was not found (EntityState.Deleted)
		/// or another concurrency related reason.
		/// </returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 userId)
		{			
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(userId);
			else
				return LoadByPrimaryKeyStoredProcedure(userId);
		}

		/// <summary>
		/// Loads an entity by primary key using Dynamic SQL
		/// </summary>
		/// <param name="userId">PK value for User</param>
		/// <returns>
		/// Returns true if the entity is successfully loaded from the database
		/// otherwise false.  You should use the EntityState property when false
		/// is returned to determine if the object was not found (EntityState.Deleted)
		/// or another concurrency related reason.
		/// </returns>
		private bool LoadByPrimaryKeyDynamic(System.Int32 userId)
		{		
			UserQuery query = new UserQuery();
			query.Where(query.UserId == userId);
			return Load(query);
		}

		/// <summary>
		/// Loads an entity by primary key using a Stored Procedure
		/// </summary>
		/// <param name="userId">PK value for User</param>
		/// <returns>
		/// Returns true if the entity is successfully loaded from the database
		/// otherwise false.  You should use the EntityState property when false
		/// is returned to determine if the object was not found (EntityState.Deleted)
		/// or another concurrency related reason.
		/// </returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 userId)
		{		
			esParameters parms = new esParameters();
			// The parameter name must match the one declared by the spLoadByPrimaryKey procedure
			// in the active provider map.
			parms.Add("UserId",userId);

			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}		
		
		#region Properties
	
		/// <summary>
		/// Maps to User.UserId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? UserId
		{
			get
			{
				return base.GetSystemInt32(UserMetadata.ColumnNames.UserId);
			}
			
			set
			{
				if(base.SetSystemInt32(UserMetadata.ColumnNames.UserId, value))
				{
					OnPropertyChanged("UserId");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.Name
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Name
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.Name);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.Name, value))
				{
					OnPropertyChanged("Name");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.PasswordHash
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String PasswordHash
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.PasswordHash);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.PasswordHash, value))
				{
					OnPropertyChanged("PasswordHash");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.Description
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.Description);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.Description, value))
				{
					OnPropertyChanged("Description");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.Type
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Int32? Type
		{
			get
			{
				return base.GetSystemInt32(UserMetadata.ColumnNames.Type);
			}
			
			set
			{
				if(base.SetSystemInt32(UserMetadata.ColumnNames.Type, value))
				{
					OnPropertyChanged("Type");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.ResetPassword
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String ResetPassword
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.ResetPassword);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.ResetPassword, value))
				{
					OnPropertyChanged("ResetPassword");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.Id
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? Id
		{
			get
			{
				return base.GetSystemGuid(UserMetadata.ColumnNames.Id);
			}
			
			set
			{
				if(base.SetSystemGuid(UserMetadata.ColumnNames.Id, value))
				{
					OnPropertyChanged("Id");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.OTPWSecret
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String OTPWSecret
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.OTPWSecret);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.OTPWSecret, value))
				{
					OnPropertyChanged("OTPWSecret");
				}
			}
		}		
		
		/// <summary>
		/// Maps to User.OTPWInitialPassword
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String OTPWInitialPassword
		{
			get
			{
				return base.GetSystemString(UserMetadata.ColumnNames.OTPWInitialPassword);
			}
			
			set
			{
				if(base.SetSystemString(UserMetadata.ColumnNames.OTPWInitialPassword, value))
				{
					OnPropertyChanged("OTPWInitialPassword");
				}
			}
		}		

		/// <summary>
		/// Maps to User.OTPWOptions
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		virtual public ZalroRix.Shared.Core.OnetimePasswordOptions OTPWOptions
		{
			get
			{
				// A null column, for example on a new entity before OTPWOptions has been set,
				// reads as 0, as the string path maps null or blank to 0.
				return (ZalroRix.Shared.Core.OnetimePasswordOptions)(base.GetSystemInt32(UserMetadata.ColumnNames.OTPWOptions) ?? 0);
			}
			
			set
			{
				// The enum is stored as its underlying Int32, so renumbering the enum members
				// changes the meaning of stored rows.
				if(base.SetSystemInt32(UserMetadata.ColumnNames.OTPWOptions, (int)value))
				{
					OnPropertyChanged("OTPWOptions");
				}
			}
		}
		
		#endregion

		#region Set/Get Column Using Property Name
		/// <summary>
		/// Sets the value for each dictionary key.  The expectation is that the primary key IDictionary
		/// is the PropertyName of the column.
		/// </summary>
		/// <param name="values">A Dictionary object</param>
		override public void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets the value for a dictionary key.  The expectation is that the primary key IDictionary
		/// is the PropertyName of the column. An Exception will be thrown if an invalid column name
		/// is passed.
		/// </summary>
		/// <param name="name">The property name of the column</param>
		/// <param name="value">The value to set</param>
		override public void SetProperty(string name, object value)
		{
			// Known property names are converted by value type here. A column that is not a
			// property is set raw through SetColumn, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
                /// BEGIN STRING PROPERTIES ///////////////////////////////////////////////
				if (value == null || value.GetType().ToString() == "System.String")
				{
						 if (name == "UserId") { 
								this.str().UserId = (string)value; 
					}
                else if (name == "Name") { 
								this.str().Name = (string)value; 
					}
                else if (name == "PasswordHash") { 
								this.str().PasswordHash = (string)value; 
					}
                else if (name == "Description") { 
								this.str().Description = (string)value; 
					}
                else if (name == "Type") { 
								this.str().Type = (string)value; 
					}
                else if (name == "ResetPassword") { 
								this.str().ResetPassword = (string)value; 
					}
                else if (name == "Id") { 
								// Null or empty text clears Id; malformed text makes new Guid
								// throw FormatException.
								this.Id = string.IsNullOrEmpty((string)value) ? (Guid?)null : new Guid((string)value); 
					}
                else if (name == "OTPWSecret") { 
								this.str().OTPWSecret = (string)value; 
					}
                else if (name == "OTPWInitialPassword") { 
								this.str().OTPWInitialPassword = (string)value; 
					}
						 else if (name == "OTPWOptions") {
                            if (value == null)
                                this.str().OTPWOptions = 0;
                            else
                            {
                                // A blank string is treated as 0 (no options). Non-numeric text
                                // makes int.Parse throw FormatException.
                                if (string.IsNullOrWhiteSpace((string)value))
                                    this.str().OTPWOptions = 0;
                                else
                                    this.str().OTPWOptions = int.Parse((string)value);
                            }
						 }
				}
                /// END STRING PROPERTIES ///////////////////////////////////////////////
                /// BEGIN NON-STRING PROPERTIES /////////////////////////////////////////
				else 
				{
					switch (name)
					{
						case "UserId":
                                // A value of any other type is silently ignored, yet
                                // OnPropertyChanged still fires.
                                if (value == null || value.GetType().ToString() == "System.Int32")
                                    this.UserId = (System.Int32?)value;
							OnPropertyChanged("UserId");
							break;
						case "Type":
                                if (value == null || value.GetType().ToString() == "System.Int32")
                                    this.Type = (System.Int32?)value;
							OnPropertyChanged("Type");
							break;
						case "Id":
                                if (value == null || value.GetType().ToString() == "System.Guid")
                                    this.Id = (System.Guid?)value;
							OnPropertyChanged("Id");
							break;
						// A value that is neither the enum nor an Int32 leaves OTPWOptions
						// unchanged. A null value resets it to 0.
						case "OTPWOptions":
                                if (value == null)
                                {
                                    this.OTPWOptions = ZalroRix.Shared.Core.OnetimePasswordOptions.None;
                                }
                                else if (value.GetType().ToString() == "ZalroRix.Shared.Core.OnetimePasswordOptions")
                                {
                                    this.OTPWOptions = (ZalroRix.Shared.Core.OnetimePasswordOptions)value;
                                }
                                else if (value.GetType().ToString() == "System.Int32")
                                {
                                    this.OTPWOptions = (ZalroRix.Shared.Core.OnetimePasswordOptions)value;
                                }
							OnPropertyChanged("OTPWOptions");
							break;
						default:
							break;
					}
				}
                /// END NON-STRING PROPERTIES /////////////////////////////////////////
			}
			else if (this.ContainsColumn(name))
			{
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}		
		}
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Created lazily and marked NonSerialized, so after deserialization it is rebuilt on first
		/// use.
		/// </summary>
		public esUser.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esUser.esStrings(this);
			}
			
			return esstrings;
		}
		
		[NonSerialized]
		private esUser.esStrings esstrings;
		
		sealed public class esStrings
		{
		
				public esStrings(esUser entity)
				{
					this.entity = entity;
				}
		
				public System.String UserId
				{
					get
					{
						System.Int32? data = entity.UserId;
						// A null UserId converts to an empty string, because Convert.ToString of a
						// null object returns empty.
						return Convert.ToString(data);
					}
					
					set
					{
						// A null or empty string clears UserId. Non-numeric text throws
						// FormatException.
						if (string.IsNullOrEmpty(value))
							entity.UserId = null;
						else
							entity.UserId = Convert.ToInt32(value);
					}
				}				
				
				public System.String Name
				{
					get
					{
						System.String data = entity.Name;
						// Name keeps null as null, unlike the other string properties, which
						// return an empty string for null.
						return data == null ? null : Convert.ToString(data);
					}
					
					set
					{
						entity.Name = Convert.ToString(value);
					}
				}				
				
				public System.String PasswordHash
				{
					get
					{
						System.String data = entity.PasswordHash;
						return (data == null ? string.Empty : Convert.ToString(data));
					}
					
					set
					{
						if(value == null)
							entity.PasswordHash = null;
						else
							entity.PasswordHash = Convert.ToString(value);
					}
				}				
				
				public System.String Description
				{
					get
					{
						System.String data = entity.Description;
						return (data == null ? string.Empty : Convert.ToString(data));
					}
					
					set
					{
						if(value == null)
							entity.Description = null;
						else
							entity.Description = Convert.ToString(value);
					}
				}				
				
				public System.String Type
				{
					get
					{
						System.Int32? data = entity.Type;
						return Convert.ToString(data);
					}
					
					set
					{
						if (string.IsNullOrEmpty(value))
							entity.Type = null;
						else
							entity.Type = Convert.ToInt32(value);
					}
				}				
				
				public System.String ResetPassword
				{
					get
					{
						System.String data = entity.ResetPassword;
						return (data == null ? string.Empty : Convert.ToString(data));
					}
					
					set
					{
						if(value == null)
							entity.ResetPassword = null;
						else
							entity.ResetPassword = Convert.ToString(value);
					}
				}				
				
				public System.Guid Id
				{
					get
					{
						// Throws InvalidOperationException when Id is null.
						return entity.Id.Value;
					}
					
					set
					{
						entity.Id = value;
					}
				}				
				
				public System.String OTPWSecret
				{
					get
					{
						System.String data = entity.OTPWSecret;
						return (data == null ? string.Empty : Convert.ToString(data));
					}
					
					set
					{
						if(value == null)
							entity.OTPWSecret = null;
						else
							entity.OTPWSecret = Convert.ToString(value);
					}
				}				
				
				public System.String OTPWInitialPassword
				{
					get
					{
						System.String data = entity.OTPWInitialPassword;
						return (data == null ? string.Empty : Convert.ToString(data));
					}
					
					set
					{
						if(value == null)
							entity.OTPWInitialPassword = null;
						else
							entity.OTPWInitialPassword = Convert.ToString(value);
					}
				}				

				/// <summary>
				/// Maps to User.OTPWOptions
				/// </summary>
				public System.Int32 OTPWOptions
				{
					get
					{
						// Reads through the typed getter, so a null column reads as 0 here as well.
						return (int)entity.OTPWOptions;
					}
					
					set
					{
						entity.OTPWOptions = (ZalroRix.Shared.Core.OnetimePasswordOptions)value;
					}
				}

			private esUser entity;
		}
		#endregion
        #region IMetadata Members


        override protected IMetadata Meta
        {
            get { return UserMetadata.Meta(); }
        }

        #endregion
		#region Query Logic
		protected void InitQuery(UserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
		
			// An existing connection on the query is kept. Otherwise the query borrows this
			// entity's connection.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;	
		}
		
		[IgnoreDataMember]
		private UserQuery _query;
		
		#region DynamicQuery
		public UserQuery Query
		{
			get
			{
				
				// Built once and reused, so criteria added to Query persist across loads until
				// Load replaces the query.
				if (_query == null)
				{
					_query = new UserQuery();
					this.InitQuery(_query);
				}
				
				return _query;
			}
		}
		
		public bool Load(UserQuery query)
		{
			// The passed query replaces the cached one, so later reads of Query return this same
			// query with its criteria still in place.
			_query = query;
			this.InitQuery(_query);
			return _query.Load();
		}				
		#endregion		


		
		#endregion		
		



	}
}
