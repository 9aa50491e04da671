/*
 * Defines the abstract base entity for a cost-center row with three nullable columns, read and
 * written through the base entity's typed getters and setters. Each setter raises a change
 * notification only when the base setter reports a change. Loading by key chooses dynamic SQL or a
 * stored procedure. The dynamic path builds a CostCenterQuery, which InitQuery wires to this
 * entity's load callback and connection before it runs. A nested esStrings view converts each
 * column to and from text, and SetProperty sends null and string input through that view and typed
 * values straight to the properties.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'CostCenter' table
	/// </summary>
	[System.Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	public abstract class esCostCenter : EntitySpaces.Core.esEntity
	{
		public esCostCenter()
		{
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				return base.GetSystemGuid("CostCenterId");
			}
			
			set
			{
				if(base.SetSystemGuid("CostCenterId", value))
					this.OnPropertyChanged("CostCenterId");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Name
		{
			get
			{
				return base.GetSystemString("Name");
			}
			
			set
			{
				if(base.SetSystemString("Name", value))
					this.OnPropertyChanged("Name");
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			// Only an actual change clears the cached related Mandator held in
			// _UpToMandatorByMandatorId. It then notifies listeners of both the navigation
			// property and the column.
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
				{
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}
		
		/// <summary>
		/// The connection's SqlAccessType picks the path. DynamicSQL matches the key with a
		/// generated query; any other access type calls the stored procedure named by
		/// es.spLoadByPrimaryKey. The result is whatever Load reports.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid costCenterId)
		{
			if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(costCenterId);
			else
				return LoadByPrimaryKeyStoredProcedure(costCenterId);
		}

		/// <summary>
		/// Makes the same choice, but from the caller's access type instead of the connection's.
		/// For example, passing DynamicSQL takes the query path even when the connection is set for
		/// stored procedures.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid costCenterId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(costCenterId);
			else
				return LoadByPrimaryKeyStoredProcedure(costCenterId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid costCenterId)
		{
			CostCenterQuery query = new CostCenterQuery();
			query.Where(query.CostCenterId == costCenterId);
			// Load stores this query on the entity and wires its callback and connection before
			// running it.
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid costCenterId)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			parms.Add("CostCenterId", costCenterId);

			return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Housekeeping methods

		[System.CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;

		#region esStrings
	
		[System.NonSerialized]
		private esCostCenter.esStrings esstrings;
	
		/// <summary>
		/// The string view is created on the first call and reused after that. Its field is
		/// NonSerialized, so a deserialized entity rebuilds the view on its next call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esCostCenter.esStrings(this);
			}
			return esstrings;
		}
				
		public sealed class esStrings
		{
			public esStrings(esCostCenter entity)
			{
				this.entity = entity;
			}
			
			public System.String CostCenterId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CostCenterId;
					// Convert.ToString turns a null key into an empty string rather than null.
					return System.Convert.ToString(data);
				}
				set
				{
					// Null clears the key; new Guid throws on malformed text.
					if(string.IsNullOrEmpty(value))
						entity.CostCenterId = null;
					else
						entity.CostCenterId = new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
		
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					// A null name is returned as an empty string, so callers of the text view
					// never see null.
					if (data == null)
						return string.Empty;
					else
						return System.Convert.ToString(data);
				}
				set
				{
					if(value == null)
						entity.Name = null;
					else
						entity.Name = System.Convert.ToString(value);
				}
			}
		
			public System.String MandatorId
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					// A null value gives "" and 42 gives "42".
					return System.Convert.ToString(data);
				}
				// Text outside the Int32 range, such as "3000000000", makes Convert.ToInt32 throw
				// OverflowException.
				set
				{
					// Setting null clears the value; non-numeric text throws FormatException.
					if(string.IsNullOrEmpty(value))
						entity.MandatorId = null;
					else
						entity.MandatorId = new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
		
			private esCostCenter entity;
		}
		#endregion
	
		#region Advanced Methods
	
		/// <summary>
		/// Keys are applied one at a time in dictionary order. An unknown key throws partway
		/// through and leaves the earlier keys already set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Resolution runs in three tiers: metadata properties go through typed or string setters,
		/// other names the base entity holds as columns are stored raw, and anything else throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings go through the string accessors, so "MandatorId" = null clears
				// the value as above.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "CostCenterId": this.str().CostCenterId = (System.String)value; break;							
						case "Name": this.str().Name = (System.String)value; break;							
						case "MandatorId": this.str().MandatorId = (System.String)value; break;							
						default: break;
					}
				}
				else
				{
					// A value of another type, such as a long 5 for MandatorId, leaves the column
					// unchanged, but the change notification still fires. A non-string Name
					// reaches the default branch and is ignored.
					switch (name)
					{
						case "CostCenterId":

							if (value == null || value is System.Guid)
								this.CostCenterId = (System.Nullable<System.Guid>)value;
							
							this.OnPropertyChanged("CostCenterId");
							break;
						case "MandatorId":

							if (value == null || value is System.Int32)
								this.MandatorId = (System.Nullable<System.Int32>)value;
							
							this.OnPropertyChanged("MandatorId");
							break;
						default:
							break;
					}
				}		
			}
			else if (base.ContainsColumn(name))
			{
				// Here the value is stored as given, with no conversion and no notification from
				// this method.
				base.SetColumn(name, value);
			}
			else
			{
				throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return CostCenterMetadata.Meta(); }
		}

		#endregion

		[System.Runtime.Serialization.IgnoreDataMember]
		private CostCenterQuery query;		
		public CostCenterQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CostCenterQuery();
					this.InitQuery(this.query);
				}
	
				return this.query;
			}
		}

		/// <summary>
		/// The caller's query replaces any cached one. Query then returns this same object, so Load
		/// runs the query that was passed in.
		/// </summary>
		public bool Load(CostCenterQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		protected void InitQuery(CostCenterQuery query)
		{
			// Loaded rows come back through OnQueryLoaded. A connection already set on the query
			// is kept, and otherwise the entity's connection is used.
			query.OnLoadDelegate = this.OnQueryLoaded;
		
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
			}
		}
		#endregion
	}
}
