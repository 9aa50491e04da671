/*
 * Maps one Mandator row to a serializable entity with typed nullable properties. It loads that row
 * by MandatorId through either a dynamic query or a stored procedure, chosen by the connection's
 * access type or by the caller. Each property reads and writes a named column through the base
 * entity. SetProperty and the nested esStrings wrapper let callers set values from text,
 * converting it to the column's type. The entity keeps one cached MandatorQuery, which InitQuery
 * wires to load results into this entity and to use its connection.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections.Generic;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	/// <summary>
	/// Under DataContract serialization only members marked DataMember are written; the cached
	/// query is excluded, and the esStrings wrapper is NonSerialized.
	/// </summary>
	[Serializable]
    [System.Runtime.Serialization.DataContract] 
    public abstract class esMandator : esEntity
	{
		#region Constructors

		public esMandator()
		{ }

		#endregion

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads an entity by the primary key.
		/// </summary>
		/// <returns>Returns true if the entity is successfully loaded from the database.</returns>
		/// <param name="mandatorId">Primary key MandatorId of type System.Int32</param>
		public virtual bool LoadByPrimaryKey(int mandatorId)
		{
			// Picks the load path from the access type configured on this entity's connection; any
			// access type other than DynamicSQL goes to the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(mandatorId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(mandatorId);
		}

		/// <summary>
		/// Loads an entity by the primary key.
		/// </summary>
		/// <returns>Returns true if the entity is successfully loaded from the database.</returns>
		/// <param name="mandatorId">Primary key MandatorId of type System.Int32</param>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, int mandatorId)
		{
			// Same choice as the overload above, but the caller's access type overrides the
			// connection setting for this one load.
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(mandatorId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(mandatorId);
		}	
		
		private bool LoadByPrimaryKeyDynamic(int mandatorId)
		{
			// Builds a fresh query with a single equality filter; for example, mandatorId 7
			// filters on MandatorId = 7. Load then makes this query the entity's cached one.
			var query = new MandatorQuery();
			query.Where(query.MandatorId == mandatorId);
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(int mandatorId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match what the stored procedure named by
			// es.spLoadByPrimaryKey expects.
			parms.Add("MandatorId", mandatorId);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region Properties

		/// <summary>
		/// EmitDefaultValue = false leaves a null property out of the serialized data. Every
		/// property below follows the same pattern: the getter reads the named column, and the
		/// setter raises OnPropertyChanged only when the base setter returns true.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}

			set
			{
				if (base.SetSystemInt32("MandatorId", value))
					this.OnPropertyChanged("MandatorId");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Name
		{
			get
			{
				return base.GetSystemString("Name");
			}

			set
			{
				if (base.SetSystemString("Name", value))
					this.OnPropertyChanged("Name");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Number
		{
			get
			{
				return base.GetSystemInt32("Number");
			}

			set
			{
				if (base.SetSystemInt32("Number", value))
					this.OnPropertyChanged("Number");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Password
		{
			get
			{
				return base.GetSystemString("Password");
			}

			set
			{
				if (base.SetSystemString("Password", value))
					this.OnPropertyChanged("Password");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString("Description");
			}

			set
			{
				if (base.SetSystemString("Description", value))
					this.OnPropertyChanged("Description");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Address1
		{
			get
			{
				return base.GetSystemString("Address1");
			}

			set
			{
				if (base.SetSystemString("Address1", value))
					this.OnPropertyChanged("Address1");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Address2
		{
			get
			{
				return base.GetSystemString("Address2");
			}

			set
			{
				if (base.SetSystemString("Address2", value))
					this.OnPropertyChanged("Address2");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Address3
		{
			get
			{
				return base.GetSystemString("Address3");
			}

			set
			{
				if (base.SetSystemString("Address3", value))
					this.OnPropertyChanged("Address3");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String Address4
		{
			get
			{
				return base.GetSystemString("Address4");
			}

			set
			{
				if (base.SetSystemString("Address4", value))
					this.OnPropertyChanged("Address4");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? DBType
		{
			get
			{
				return base.GetSystemInt32("DBType");
			}

			set
			{
				if (base.SetSystemInt32("DBType", value))
					this.OnPropertyChanged("DBType");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String DBConnectionString
		{
			get
			{
				return base.GetSystemString("DBConnectionString");
			}

			set
			{
				if (base.SetSystemString("DBConnectionString", value))
					this.OnPropertyChanged("DBConnectionString");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? FIBUType
		{
			get
			{
				return base.GetSystemInt32("FIBUType");
			}

			set
			{
				if (base.SetSystemInt32("FIBUType", value))
					this.OnPropertyChanged("FIBUType");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? CMMandator
		{
			get
			{
				return base.GetSystemInt32("CMMandator");
			}

			set
			{
				if (base.SetSystemInt32("CMMandator", value))
					this.OnPropertyChanged("CMMandator");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.String CMPassword
		{
			get
			{
				return base.GetSystemString("CMPassword");
			}

			set
			{
				if (base.SetSystemString("CMPassword", value))
					this.OnPropertyChanged("CMPassword");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Type
		{
			get
			{
				return base.GetSystemInt32("Type");
			}

			set
			{
				if (base.SetSystemInt32("Type", value))
					this.OnPropertyChanged("Type");
			}
		}

		[System.Runtime.Serialization.DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? Id
		{
			get
			{
				return base.GetSystemGuid("Id");
			}

			set
			{
				if (base.SetSystemGuid("Id", value))
					this.OnPropertyChanged("Id");
			}
		}

		#endregion

		#region Common Methods (Required Methods)

		/// <summary>
		/// Passes each key to SetProperty as a property name; an unknown key throws and stops the
		/// loop, and keys applied before it stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Mapped properties are handled here. An unmapped name falls back to a column the
			// entity holds without a property, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Text and null go through the esStrings wrapper, which converts them; "42" for
				// Number stores 42. For MandatorId, Number and DBType, null text stores 0, because
				// Convert.ToInt32 maps null to 0. FIBUType, CMMandator and Type store null
				// instead. Non-numeric text throws FormatException, and so does empty text for
				// MandatorId, Number and DBType.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "MandatorId": this.str().MandatorId = (string)value; break;
						case "Name": this.str().Name = (string)value; break;
						case "Number": this.str().Number = (string)value; break;
						case "Password": this.str().Password = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "Address1": this.str().Address1 = (string)value; break;
						case "Address2": this.str().Address2 = (string)value; break;
						case "Address3": this.str().Address3 = (string)value; break;
						case "Address4": this.str().Address4 = (string)value; break;
						case "DBType": this.str().DBType = (string)value; break;
						case "DBConnectionString": this.str().DBConnectionString = (string)value; break;
						case "FIBUType": this.str().FIBUType = (string)value; break;
						case "CMMandator": this.str().CMMandator = (string)value; break;
						case "CMPassword": this.str().CMPassword = (string)value; break;
						case "Type": this.str().Type = (string)value; break;
						// Null or empty text clears Id; other text must be in a format the Guid
						// constructor accepts, or it throws.
						case "Id": this.Id = string.IsNullOrEmpty((string)value) ? (Guid?)null : new Guid((string)value); break;
					}
				}
				else
				{
					// Only the int and Guid columns have cases here, so a non-string value for a
					// text column such as Name is ignored. A value of the wrong type, for example
					// a long for Number, is skipped, but OnPropertyChanged still fires.
					switch (name)
					{
						case "MandatorId":

							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
							
						case "Number":

							if (value == null || value is System.Int32)
								this.Number = (System.Int32?)value;
							OnPropertyChanged("Number");
							break;
							
						case "DBType":

							if (value == null || value is System.Int32)
								this.DBType = (System.Int32?)value;
							OnPropertyChanged("DBType");
							break;
							
						case "FIBUType":

							if (value == null || value is System.Int32)
								this.FIBUType = (System.Int32?)value;
							OnPropertyChanged("FIBUType");
							break;
							
						case "CMMandator":

							if (value == null || value is System.Int32)
								this.CMMandator = (System.Int32?)value;
							OnPropertyChanged("CMMandator");
							break;
							
						case "Type":

							if (value == null || value is System.Int32)
								this.Type = (System.Int32?)value;
							OnPropertyChanged("Type");
							break;
							
						case "Id":

							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							OnPropertyChanged("Id");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
				base.SetColumn(name, value);
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}

		#endregion

		#region esStrings

		/// <summary>
		/// Creates the wrapper on first use and reuses it afterwards; because the field is
		/// NonSerialized, it is null after deserialization and gets recreated here.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}

		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Exposes each column as text over the owning entity, so it reads and writes the entity's
		/// current values. Getters return an empty string for null, except Name, which returns
		/// null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esMandator entity)
			{
				this.entity = entity;
			}

			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Convert.ToInt32 turns null into 0 and throws on empty or non-numeric text,
					// so this setter never stores null; Number and DBType behave the same way.
					entity.MandatorId = new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}

			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? null : data.ToString();
				}
				set
				{
					entity.Name = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Number
			{
				get
				{
					System.Int32? data = entity.Number;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Number = new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}
	
			public System.String Password
			{
				get
				{
					System.String data = entity.Password;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Password = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Description = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Address1
			{
				get
				{
					System.String data = entity.Address1;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Address1 = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Address2
			{
				get
				{
					System.String data = entity.Address2;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Address2 = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Address3
			{
				get
				{
					System.String data = entity.Address3;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Address3 = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Address4
			{
				get
				{
					System.String data = entity.Address4;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Address4 = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String DBType
			{
				get
				{
					System.Int32? data = entity.DBType;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.DBType = new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}
	
			public System.String DBConnectionString
			{
				get
				{
					System.String data = entity.DBConnectionString;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.DBConnectionString = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String FIBUType
			{
				get
				{
					System.Int32? data = entity.FIBUType;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					// Null or empty text clears the value here, unlike in MandatorId, Number and
					// DBType.
					entity.FIBUType = string.IsNullOrEmpty(value) ? null : new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}
	
			public System.String CMMandator
			{
				get
				{
					System.Int32? data = entity.CMMandator;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.CMMandator = string.IsNullOrEmpty(value) ? null : new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}
	
			public System.String CMPassword
			{
				get
				{
					System.String data = entity.CMPassword;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.CMPassword = value == null ? null : Convert.ToString(value);
				}
			}
	
			public System.String Type
			{
				get
				{
					System.Int32? data = entity.Type;
					return data == null ? string.Empty : data.ToString();
				}
				set
				{
					entity.Type = string.IsNullOrEmpty(value) ? null : new Nullable<System.Int32>(Convert.ToInt32(value));
				}
			}
	
			/// <summary>
			/// Unlike the other members of the wrapper, this one is a Guid, not text.
			/// </summary>
			public System.Guid Id
			{
				get
				{
					// Throws InvalidOperationException when the entity's Id is null.
					return entity.Id.Value;
				}
				set
				{
					entity.Id = new Nullable<System.Guid>(value);
				}
			}

			private esMandator entity;
		}
		#endregion

		#region Protected Abstract Properties

		/// <summary>
		/// The same metadata is used by the collection and query classes.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return MandatorMetadata.Meta();
			}
		}

		#endregion

		#region Query Logic

		/// <summary>
		/// Created lazily and wired by InitQuery on first access; Load replaces it.
		/// </summary>
		public MandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Makes the given query the cached one before loading, so later Query access returns it
		/// with its filters. InitQuery must run before Load so that results reach this entity and
		/// the query has a connection.
		/// </summary>
		public bool Load(MandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		protected void InitQuery(MandatorQuery query)
		{
			// OnQueryLoaded receives the loaded data for this entity. A connection the caller
			// already set on the query is kept; only a query without one gets the entity's
			// connection.
			query.OnLoadDelegate = OnQueryLoaded;
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion

		[System.Runtime.Serialization.IgnoreDataMember]
		private MandatorQuery query;
	}
}
