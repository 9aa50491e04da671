/*
 * Base entity for one table row; it maps each column to a typed property over esEntity's get and
 * set helpers. Loading by key uses either a dynamic query or a stored procedure, chosen by access
 * type. The dynamic path builds a query, wires it to this entity through InitQuery and loads it.
 * The three foreign-key setters also drop the cached parent object when the key changes, so it is
 * fetched again for the new key. SetProperty sends text through the esStrings converters and typed
 * values straight to the properties, and falls back to extra columns for names outside the
 * metadata.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using System.Runtime.Serialization;

    /// <summary>
	/// Encapsulates the 'PlannedTransactionDescription' table
	/// </summary>

	[Serializable]
	[DataContract]
	public abstract class esPlannedTransactionDescription : esEntity
	{
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="plannedTransactionDescriptionId"></param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid plannedTransactionDescriptionId)
		{
			// The connection's configured access type decides the path; the overload below lets a
			// caller force one.
			if (es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plannedTransactionDescriptionId); 
			else
				return LoadByPrimaryKeyStoredProcedure(plannedTransactionDescriptionId);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="sqlAccessType">An overriding <see cref="esSqlAccessType"/> that chooses the SQL access type to be used with each call.</param>
		/// <param name="plannedTransactionDescriptionId"></param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid plannedTransactionDescriptionId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plannedTransactionDescriptionId); 
			else
				return LoadByPrimaryKeyStoredProcedure(plannedTransactionDescriptionId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid plannedTransactionDescriptionId)
		{
			PlannedTransactionDescriptionQuery query = new PlannedTransactionDescriptionQuery();
			// One equality condition on the key; Load then wires the query to this entity and runs
			// it.
			query.Where(query.PlannedTransactionDescriptionId == plannedTransactionDescriptionId);
			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid plannedTransactionDescriptionId)
		{
			esParameters parms = new esParameters();
			// The parameter is named after the key column, and the procedure name comes from
			// es.spLoadByPrimaryKey.
			parms.Add("PlannedTransactionDescriptionId", plannedTransactionDescriptionId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		
		#region Properties
		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.PlannedTransactionDescriptionId
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> PlannedTransactionDescriptionId
		{
			get
			{
				return base.GetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionDescriptionId);
			}
			
			set
			{
				// The property-changed event fires only when SetSystemGuid returns true.
				if (base.SetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionDescriptionId, value))
					this.OnPropertyChanged("PlannedTransactionDescriptionId");
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.PlannedTransactionId
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				return base.GetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId);
			}
			
			set
			{
				if (base.SetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId, value))
				{
					// Clearing the cached parent makes the related PlannedTransaction resolve
					// again for the new key, and listeners hear that both the link and the id
					// changed.
					this._UpToPlannedTransactionByPlannedTransactionId = null;
					this.OnPropertyChanged("UpToPlannedTransactionByPlannedTransactionId");
					this.OnPropertyChanged("PlannedTransactionId");
				}
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.CategoryId
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> CategoryId
		{
			get
			{
				return base.GetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.CategoryId);
			}
			
			set
			{
				if (base.SetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.CategoryId, value))
				{
					this._UpToCategoryByCategoryId = null;
					this.OnPropertyChanged("UpToCategoryByCategoryId");
					this.OnPropertyChanged("CategoryId");
				}
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.CostCenterId
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				return base.GetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.CostCenterId);
			}
			
			set
			{
				if (base.SetSystemGuid(PlannedTransactionDescriptionMetadata.ColumnNames.CostCenterId, value))
				{
					this._UpToCostCenterByCostCenterId = null;
					this.OnPropertyChanged("UpToCostCenterByCostCenterId");
					this.OnPropertyChanged("CostCenterId");
				}
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.Index
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Index
		{
			get
			{
				return base.GetSystemInt32(PlannedTransactionDescriptionMetadata.ColumnNames.Index);
			}
			
			set
			{
				if (base.SetSystemInt32(PlannedTransactionDescriptionMetadata.ColumnNames.Index, value))
					this.OnPropertyChanged("Index");
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.Flag
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				return base.GetSystemInt32(PlannedTransactionDescriptionMetadata.ColumnNames.Flag);
			}
			
			set
			{
				if (base.SetSystemInt32(PlannedTransactionDescriptionMetadata.ColumnNames.Flag, value))
					this.OnPropertyChanged("Flag");
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.Comment
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.String Comment
		{
			get
			{
				return base.GetSystemString(PlannedTransactionDescriptionMetadata.ColumnNames.Comment);
			}
			
			set
			{
				if (base.SetSystemString(PlannedTransactionDescriptionMetadata.ColumnNames.Comment, value))
					this.OnPropertyChanged("Comment");
			}
		}		
	
		/// <summary>
		/// Maps to PlannedTransactionDescription.Amount
		/// </summary>
        [DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Decimal> Amount
		{
			get
			{
				return base.GetSystemDecimal(PlannedTransactionDescriptionMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if (base.SetSystemDecimal(PlannedTransactionDescriptionMetadata.ColumnNames.Amount, value))
					this.OnPropertyChanged("Amount");
			}
		}		
		
		#endregion
		
		#region ForeignKey Properties
		
		// Foreign Key PlannedTransaction
		[CLSCompliant(false)]
		internal protected PlannedTransaction _UpToPlannedTransactionByPlannedTransactionId;
		
		// Foreign Key Category
		[CLSCompliant(false)]
		internal protected Category _UpToCategoryByCategoryId;
		
		// Foreign Key CostCenter
		[CLSCompliant(false)]
		internal protected CostCenter _UpToCostCenterByCostCenterId;
		
		#endregion

		#region SetProperties

		/// <summary>
		/// Applies each key through SetProperty in enumeration order. An unknown key throws and
		/// stops the loop, and keys applied before it stay applied.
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
			// Names found in the metadata are handled here; any other name must already exist as
			// an extra column, or an exception is thrown.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the esStrings converters. For example, "12.5"
				// for Amount becomes 12.5 via Convert.ToDecimal under the current culture. Null
				// clears every column except Index and Flag, which become 0.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "PlannedTransactionDescriptionId": this.str().PlannedTransactionDescriptionId = (string)value; break;
						case "PlannedTransactionId": this.str().PlannedTransactionId = (string)value; break;
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "CostCenterId": this.str().CostCenterId = (string)value; break;
						case "Index": this.str().Index = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "Comment": this.str().Comment = (string)value; break;
						case "Amount": this.str().Amount = (string)value; break;
					}
				}
				else
				{
					// A typed value is assigned only when its type matches exactly, so a long
					// passed for Index is ignored, yet OnPropertyChanged still fires. Comment has
					// no case here, so a non-string value for it does nothing.
					switch (name)
					{
						case "PlannedTransactionDescriptionId":
										if (value == null || value is System.Guid)
											this.PlannedTransactionDescriptionId = (System.Nullable<System.Guid>)value;
										OnPropertyChanged("PlannedTransactionDescriptionId");
										break;
						case "PlannedTransactionId":
										if (value == null || value is System.Guid)
											this.PlannedTransactionId = (System.Nullable<System.Guid>)value;
										OnPropertyChanged("PlannedTransactionId");
										break;
						case "CategoryId":
										if (value == null || value is System.Guid)
											this.CategoryId = (System.Nullable<System.Guid>)value;
										OnPropertyChanged("CategoryId");
										break;
						case "CostCenterId":
										if (value == null || value is System.Guid)
											this.CostCenterId = (System.Nullable<System.Guid>)value;
										OnPropertyChanged("CostCenterId");
										break;
						case "Index":
										if (value == null || value is System.Int32)
											this.Index = (System.Nullable<System.Int32>)value;
										OnPropertyChanged("Index");
										break;
						case "Flag":
										if (value == null || value is System.Int32)
											this.Flag = (System.Nullable<System.Int32>)value;
										OnPropertyChanged("Flag");
										break;
						case "Amount":
										if (value == null || value is System.Decimal)
											this.Amount = (System.Nullable<System.Decimal>)value;
										OnPropertyChanged("Amount");
										break;
					}
				}
			}
			else
			{
				if(this.ContainsColumn(name))
					this.SetColumn(name, value);
				else
					throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#endregion

		#region String Properties
		
		/// <summary>
		/// Created on first use and kept; the field is NonSerialized, so a deserialized entity
		/// builds a new one.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// String views of each column: getters format the typed value, and setters parse text and
		/// assign it through the entity's typed properties, so change notification still applies.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPlannedTransactionDescription entity)
			{
				this.entity = entity;
			}
			
	
			public System.String PlannedTransactionDescriptionId
			{
				get
				{
					return Convert.ToString(entity.PlannedTransactionDescriptionId);
				}
				
				set
				{
					// Null or empty text clears the key; other text must parse as a Guid.
					entity.PlannedTransactionDescriptionId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : System.Guid.Parse(value);
				}
			}
			
	
			public System.String PlannedTransactionId
			{
				get
				{
					return Convert.ToString(entity.PlannedTransactionId);
				}
				
				set
				{
					// Guid.Parse throws FormatException on text that is not a Guid, and the stored
					// value is then left unchanged.
					entity.PlannedTransactionId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : System.Guid.Parse(value);
				}
			}
			
	
			public System.String CategoryId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CategoryId;
					// Null reads back as an empty string, and writing an empty string back clears
					// the value, as null does.
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.CategoryId = new System.Nullable<System.Guid>();
					else
						entity.CategoryId = System.Guid.Parse(value);
				}
			}
			
	
			public System.String CostCenterId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CostCenterId;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (string.IsNullOrEmpty(value))
						entity.CostCenterId = new System.Nullable<System.Guid>();
					else
						entity.CostCenterId = System.Guid.Parse(value);
				}
			}
			
	
			public System.String Index
			{
				get
				{
					return Convert.ToString(entity.Index);
				}
				
				set
				{
					// Convert.ToInt32 turns null text into 0 and throws FormatException on empty
					// or non-numeric text. The Guid and Amount setters differ: they clear the
					// value on empty text.
					entity.Index = Convert.ToInt32(value);
				}
			}
			
	
			public System.String Flag
			{
				get
				{
					return Convert.ToString(entity.Flag);
				}
				
				set
				{
					entity.Flag = Convert.ToInt32(value);
				}
			}
			
	
			public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Empty text is stored as an empty string, so only null clears Comment.
					if (value == null)
						entity.Comment = null;
					else
						entity.Comment = Convert.ToString(value);
				}
			}
			
	
			public System.String Amount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Non-empty text is parsed by Convert.ToDecimal under the current culture, so
					// the decimal separator the text needs depends on that culture.
					if (string.IsNullOrEmpty(value))
						entity.Amount = new System.Nullable<System.Decimal>();
					else
						entity.Amount = Convert.ToDecimal(value);
				}
			}
			

			private esPlannedTransactionDescription entity;
		}
		
		#endregion
	
		#region Query Logic
		/// <summary>
		/// Points the query's load callback at this entity and gives it this entity's connection,
		/// unless the query already has one; a connection the caller supplied is kept.
		/// </summary>
		protected void InitQuery(PlannedTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion
		
		[NonSerialized]
		private esStrings esstrings;

		protected override IMetadata Meta
		{
			get { return PlannedTransactionDescriptionMetadata.Meta(); }
		}
		
		[IgnoreDataMember]
		private PlannedTransactionDescriptionQuery query;
		/// <summary>
		/// Created on first read and wired through InitQuery; Load replaces it with the caller's
		/// query.
		/// </summary>
		public PlannedTransactionDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PlannedTransactionDescriptionQuery();
					this.InitQuery((PlannedTransactionDescriptionQuery)this.query);
				}
				
				return this.query;	
			}
		}
		
		public bool Load(PlannedTransactionDescriptionQuery query)
		{
			// The given query replaces any earlier one, so later reads of Query return it with its
			// conditions.
			this.query = query;
			this.InitQuery((PlannedTransactionDescriptionQuery)this.query);
			return this.Query.Load();
		}
	}
	
}
