using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.ComponentModel.Design;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'Pain002Status' table
	/// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esPain002Status : esEntity
	{
		/// <summary>
		/// Used internally to manually create entities when new'ing the entities
		/// or loading entes from the database, for EntitySpaces functionality.
		/// Don't call directly.
		/// </summary>
		public esPain002Status()
		{

		}
	
		/// <summary>
		/// Loads an entity by primary key. 
		/// Loading an entity via this function is also effectively checking to see if it exists in the database. 
		/// </summary>
		/// <param name="pain002StatusId"></param>
		/// <returns>true if the entity loads, false if no exists.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid pain002StatusId)
		{
			// The connection's configured access type chooses dynamic SQL or the stored procedure
			// named in the provider map.
			if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(pain002StatusId); 
			else
				return LoadByPrimaryKeyStoredProcedure(pain002StatusId);
		}
		
		/// <summary>
		/// Loads an entity by primary key using the stored procedure/sql statement sqlAccessType. 
		/// Loading an entity via this function is also effectively checking to see if it exists in the database. 
		/// Override in subclass to change loading behavior.
		/// </summary>
		/// <param name="sqlAccessType">Type of sql access.</param>
		/// <param name="pain002StatusId"></param>
		/// <returns>true if the entity loads, false if no exists.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid pain002StatusId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(pain002StatusId); 
			else
				return LoadByPrimaryKeyStoredProcedure(pain002StatusId);
		}

		/// <summary>
		/// Loads an entity by primary key using dynamic SQL. 
		/// </summary>
		/// <param name="pain002StatusId"></param>
		/// <returns>true if the entity loads, false if no exists.</returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid pain002StatusId)
		{
			Pain002StatusQuery query = new Pain002StatusQuery();
	
			// The key is passed as a query parameter; the load returns false when no row matches.
			query.Where(query.Pain002StatusId == pain002StatusId);
	
			return Load(query);
		}

		/// <summary>
		/// Loads an entity by primary key, using a stored procedure. 
		/// Override in subclass to change loading behavior.
		/// See the stored procedure's [sql comments] for custom sql execution statements.
		/// </summary>
		/// <param name="pain002StatusId"></param>
		/// <returns>true if the entity loads, false if no exists.</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid pain002StatusId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's parameter name exactly.
			parms.Add("Pain002StatusId",pain002StatusId);
	
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties

	
		/// <summary>
		/// Maps to Pain002Status.Pain002StatusId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Guid? Pain002StatusId
		{
			get
			{
				return base.GetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain002StatusId);
			}
			
			set
			{
				if(base.SetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain002StatusId, value))
					OnPropertyChanged("Pain002StatusId");
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.Pain001CLevelId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Guid? Pain001CLevelId
		{
			get
			{
				return base.GetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain001CLevelId);
			}
			
			set
			{
				if(base.SetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain001CLevelId, value))
				{
					// Changing the foreign key drops the cached parent so the next access reloads
					// the matching Pain001CLevel.
					this._UpToPain001CLevelByPain001CLevelId = null;
					this.OnPropertyChanged("UpToPain001CLevelByPain001CLevelId");
					OnPropertyChanged("Pain001CLevelId");
				}
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.StatusCreated
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.DateTime? StatusCreated
		{
			get
			{
				return base.GetSystemDateTime(Pain002StatusMetadata.ColumnNames.StatusCreated);
			}
			
			set
			{
				if(base.SetSystemDateTime(Pain002StatusMetadata.ColumnNames.StatusCreated, value))
					OnPropertyChanged("StatusCreated");
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.StatusReceived
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.DateTime? StatusReceived
		{
			get
			{
				return base.GetSystemDateTime(Pain002StatusMetadata.ColumnNames.StatusReceived);
			}
			
			set
			{
				if(base.SetSystemDateTime(Pain002StatusMetadata.ColumnNames.StatusReceived, value))
					OnPropertyChanged("StatusReceived");
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.SELLAZAStatusFlag
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Int32? SELLAZAStatusFlag
		{
			get
			{
				return base.GetSystemInt32(Pain002StatusMetadata.ColumnNames.SELLAZAStatusFlag);
			}
			
			set
			{
				if(base.SetSystemInt32(Pain002StatusMetadata.ColumnNames.SELLAZAStatusFlag, value))
					OnPropertyChanged("SELLAZAStatusFlag");
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.Pain002FileId
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Guid? Pain002FileId
		{
			get
			{
				return base.GetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain002FileId);
			}
			
			set
			{
				if(base.SetSystemGuid(Pain002StatusMetadata.ColumnNames.Pain002FileId, value))
				{
					// As with Pain001CLevelId, the cached Pain002File is discarded whenever the
					// key actually changes.
					this._UpToPain002FileByPain002FileId = null;
					this.OnPropertyChanged("UpToPain002FileByPain002FileId");
					OnPropertyChanged("Pain002FileId");
				}
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.OriginalTransactionReference
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Byte[] OriginalTransactionReference
		{
			get
			{
				return base.GetSystemByteArray(Pain002StatusMetadata.ColumnNames.OriginalTransactionReference);
			}
			
			set
			{
				if(base.SetSystemByteArray(Pain002StatusMetadata.ColumnNames.OriginalTransactionReference, value))
					OnPropertyChanged("OriginalTransactionReference");
			}
		}
		
		/// <summary>
		/// Maps to Pain002Status.SELLAZAStatusText
		/// </summary>
		[DataMember(EmitDefaultValue = false)]		
		public virtual System.Byte[] SELLAZAStatusText
		{
			get
			{
				return base.GetSystemByteArray(Pain002StatusMetadata.ColumnNames.SELLAZAStatusText);
			}
			
			set
			{
				if(base.SetSystemByteArray(Pain002StatusMetadata.ColumnNames.SELLAZAStatusText, value))
					OnPropertyChanged("SELLAZAStatusText");
			}
		}
		
		[CLSCompliant(false)]
		internal protected Pain001CLevel _UpToPain001CLevelByPain001CLevelId;
		
		[CLSCompliant(false)]
		internal protected Pain002File _UpToPain002FileByPain002FileId;
		#endregion 


		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names not in the metadata are accepted only as extra columns already present on the
			// row; anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) == null)
			{		
				if (base.ContainsColumn(name))
				{
					base.SetColumn(name, value);
					return;
				}
			
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
			else if (value == null || value is System.String)
			{
				// Strings go through the str() parsers; the two byte-array columns have no case
				// here, so a string or null for them is silently ignored.
				switch (name)
				{
					case "Pain002StatusId":
						this.str().Pain002StatusId = (string)value; 
						break;
					case "Pain001CLevelId":
						this.str().Pain001CLevelId = (string)value; 
						break;
					case "StatusCreated":
						this.str().StatusCreated = (string)value; 
						break;
					case "StatusReceived":
						this.str().StatusReceived = (string)value; 
						break;
					case "SELLAZAStatusFlag":
						this.str().SELLAZAStatusFlag = (string)value; 
						break;
					case "Pain002FileId":
						this.str().Pain002FileId = (string)value; 
						break;
				}
			}
			else
			{
				switch (name)
				{
					case "Pain002StatusId":
						// A value of the wrong type is skipped without error, yet the change event
						// is still raised.
						if (value == null || value is System.Guid)
							this.Pain002StatusId = (System.Guid?)value;
						OnPropertyChanged("Pain002StatusId"); 
						break;
					case "Pain001CLevelId":
						if (value == null || value is System.Guid)
							this.Pain001CLevelId = (System.Guid?)value;
						OnPropertyChanged("Pain001CLevelId"); 
						break;
					case "StatusCreated":
						if (value == null || value is System.DateTime)
							this.StatusCreated = (System.DateTime?)value;
						OnPropertyChanged("StatusCreated"); 
						break;
					case "StatusReceived":
						if (value == null || value is System.DateTime)
							this.StatusReceived = (System.DateTime?)value;
						OnPropertyChanged("StatusReceived"); 
						break;
					case "SELLAZAStatusFlag":
						if (value == null || value is System.Int32)
							this.SELLAZAStatusFlag = (System.Int32?)value;
						OnPropertyChanged("SELLAZAStatusFlag"); 
						break;
					case "Pain002FileId":
						if (value == null || value is System.Guid)
							this.Pain002FileId = (System.Guid?)value;
						OnPropertyChanged("Pain002FileId"); 
						break;
					case "OriginalTransactionReference":
						if (value == null || value is System.Byte[])
							this.OriginalTransactionReference = (System.Byte[])value;
						OnPropertyChanged("OriginalTransactionReference"); 
						break;
					case "SELLAZAStatusText":
						if (value == null || value is System.Byte[])
							this.SELLAZAStatusText = (System.Byte[])value;
						OnPropertyChanged("SELLAZAStatusText"); 
						break;
				}
			}
		}

		/// <summary>
		/// Quick access to the string version of some properties.
		/// </summary>
		public esPain002Status.esStrings str()
		{
			// Created on first use and not serialized, so it is rebuilt after deserialization.
			if (esstrings == null)
				esstrings = new esPain002Status.esStrings(this);
			
			return esstrings;
		}


		/// <summary>
		/// Quick access to the string version of some properties.
		/// </summary>
		[NonSerialized]		
		private esPain002Status.esStrings esstrings = null;

		/// <summary>
		/// Used internally by EntitySpaces, don't call.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return Pain002StatusMetadata.Meta(); }
		}
		
		/// <summary>
		/// Used internally by EntitySpaces, don't call.
		/// Access to the query that loaded this object.
		/// </summary>
		public Pain002StatusQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new Pain002StatusQuery();
					this.InitQuery(query);
				}
		  
				return this.query; 
			}
		}
		
		/// <summary>
		/// Used internally, don't use.
		/// </summary>
		public bool Load(Pain002StatusQuery query)
		{
			// The given query replaces any cached one and becomes the object returned by Query.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// Used internally, don't use.
		/// </summary>
		protected void InitQuery(Pain002StatusQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A query that already has its own connection keeps it; otherwise it borrows the
			// entity's.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		/// <summary>
		/// Used internally, don't use.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private Pain002StatusQuery query;
		
		public sealed class esStrings
		{
			#region Private Methods

			private esPain002Status entity;

			public esStrings(esPain002Status entity)
			{
				this.entity = entity;
			}
			#endregion
			
		
	
			#region Public Methods
	
			/// <summary>
			/// Gets or sets the associated Pain002StatusId as a string.
			/// </summary>
			public System.String Pain002StatusId
			{
				get
				{
					System.Guid? data = entity.Pain002StatusId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					// Null or empty text clears the key; malformed text makes Guid.Parse throw.
					entity.Pain002StatusId = string.IsNullOrEmpty(value) ? (System.Guid?)null : System.Guid.Parse(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the associated Pain001CLevelId as a string.
			/// </summary>
			public System.String Pain001CLevelId
			{
				get
				{
					System.Guid? data = entity.Pain001CLevelId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.Pain001CLevelId = null;
					else
						entity.Pain001CLevelId = System.Guid.Parse(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the associated StatusCreated as a string.
			/// </summary>
			public System.String StatusCreated
			{
				get
				{
					System.DateTime? data = entity.StatusCreated;
					// Convert.ToString uses the current culture, and the setter below parses with
					// it too, so round trips depend on one culture.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					if (value == null)
						entity.StatusCreated = null;
					else
						entity.StatusCreated = System.Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the associated StatusReceived as a string.
			/// </summary>
			public System.String StatusReceived
			{
				get
				{
					System.DateTime? data = entity.StatusReceived;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					if (value == null)
						entity.StatusReceived = null;
					else
						entity.StatusReceived = System.Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the associated SELLAZAStatusFlag as a string.
			/// </summary>
			public System.String SELLAZAStatusFlag
			{
				get
				{
					System.Int32? data = entity.SELLAZAStatusFlag;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.SELLAZAStatusFlag = null;
					else
						entity.SELLAZAStatusFlag = System.Convert.ToInt32(value);
				}
			}
			
			/// <summary>
			/// Gets or sets the associated Pain002FileId as a string.
			/// </summary>
			public System.String Pain002FileId
			{
				get
				{
					System.Guid? data = entity.Pain002FileId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
			
				set
				{
					// Null or an empty string clears the foreign key; other text must parse as a
					// Guid, or Guid.Parse throws.
					if (string.IsNullOrEmpty(value))
						entity.Pain002FileId = null;
					else
						entity.Pain002FileId = System.Guid.Parse(value);
				}
			}
			

			#endregion
		}

	}
}
