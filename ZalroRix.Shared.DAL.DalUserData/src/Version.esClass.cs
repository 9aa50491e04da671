using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Generated base for the Version entity; properties read and write named columns through
	/// esEntity, so column names here must match VersionMetadata.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esVersion : esEntity
	{
		/// <summary>
		/// Created lazily by str() and excluded from binary serialization, so it is rebuilt on
		/// first use after deserializing.
		/// </summary>
		[System.NonSerialized]
		private esStrings esstrings;
		[System.Runtime.Serialization.IgnoreDataMember]
		private VersionQuery query;

		public esVersion()
		{

		}
		
		/// <summary>
		/// Loads an entity from the database using it's Primary Key
		/// </summary>
		/// <param name="versionId">PK: </param>
		/// <returns>Returns true on success, false if entity failed to load.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid versionId)
		{
			// The connection's access type decides the path; the overload below lets a caller
			// choose it per call.
			if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId);
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		/// <summary>
		/// Loads an entity from the database using it's Primary Key
		/// </summary>
		/// <param name="sqlAccessType">The type of database access that will be performed.</param>
		/// <param name="versionId">PK: </param>
		/// <returns>Returns true on success, false if entity failed to load.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid versionId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(versionId);
			else
				return LoadByPrimaryKeyStoredProcedure(versionId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid versionId)
		{
			// A fresh query is built on each call, and Load stores it as this entity's Query,
			// replacing any query set up earlier.
			VersionQuery query = new VersionQuery();
			query.Where(query.VersionId == versionId);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid versionId)
		{
			// The parameter name must match the stored procedure's parameter exactly, or the load
			// cannot bind the key.
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			parms.Add("VersionId", versionId);
			return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#region Properties

		/// <summary>
		/// Maps to Version.VersionId
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Guid? VersionId
		{
			get 
			{
				return base.GetSystemGuid("VersionId");
			}
			
			set 
			{
				// OnPropertyChanged fires only when SetSystemGuid reports a change, so assigning
				// the same value raises no event.
				if(base.SetSystemGuid("VersionId", value))
					OnPropertyChanged("VersionId");
			}
		}

		/// <summary>
		/// Maps to Version.Version
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Int32? Version
		{
			get 
			{
				return base.GetSystemInt32("Version");
			}
			
			set 
			{
				if(base.SetSystemInt32("Version", value))
					OnPropertyChanged("Version");
			}
		}

		/// <summary>
		/// Maps to Version.MigrationDate
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.DateTime? MigrationDate
		{
			get 
			{
				return base.GetSystemDateTime("MigrationDate");
			}
			
			set 
			{
				if(base.SetSystemDateTime("MigrationDate", value))
					OnPropertyChanged("MigrationDate");
			}
		}

		#endregion	

		#region String Properties

		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}

		public override void SetProperty(string name, object value)
		{
			// Known properties go through typed setters; other columns the entity holds go to
			// SetColumn; anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null is routed through the string setters, which store null or empty text as
				// null.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "VersionId":				this.str().VersionId = (string)value; break;							
						case "Version":				this.str().Version = (string)value; break;							
						case "MigrationDate":				this.str().MigrationDate = (string)value; break;							
						default: break;
					}
				}
				else
				{
					switch (name)
					{
						case "VersionId":
							
							// Only the assignment is conditional; OnPropertyChanged runs even when
							// the value has the wrong type and is ignored.
							if (value == null || value is System.Guid)
								this.VersionId = (System.Guid?)value;
								OnPropertyChanged("VersionId");
							break;
							
						case "Version":
							
							if (value == null || value is System.Int32)
								this.Version = (System.Int32?)value;
								OnPropertyChanged("Version");
							break;
							
						case "MigrationDate":
							
							if (value == null || value is System.DateTime)
								MigrationDate = (System.DateTime?)value;
								OnPropertyChanged("MigrationDate");
							break;
							
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		/// <summary>
		/// Provides strongly typed access to all Columns as strings.
		/// </summary>
		public esStrings str()
		{
			// One esStrings per entity, created on first call and reused afterwards.
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		#endregion	
			
		protected override IMetadata Meta
		{
			get
			{
				return ZalroRix.Shared.DAL.DalUserData.VersionMetadata.Meta();
			}
		}
		
		#region Query Logic
		
		public VersionQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new VersionQuery();	
					InitQuery(query);
				}
				return this.query;
			}		
		}	
	
		/// <summary>
		/// Loads the current entity using an instance of the VersionQuery class.
		/// </summary>
		/// <param name="query">VersionQuery accessed via the Query property.</param>
		/// <returns></returns>
		public bool Load(VersionQuery query)
		{
			// The passed query replaces the stored one, so later reads of Query return it with
			// this entity's load callback and connection.
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		protected void InitQuery(VersionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection the query already has is kept; the entity's connection is only a
			// fallback.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}	
		}		
		
		#region esStrings
	
		#region esStrings Class
		/// <summary>
		/// Used to provide strongly typed access to all columns and map them
		/// to their propert types as strings. Used mostly for web
		/// development and RIA development. 
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVersion entity) 
			{ 
				this.entity = entity; 
			}
			
			esVersion entity;
			
			/// <summary>
			/// Maps to Version.VersionId
			/// </summary>
			public string VersionId
			{
				get	
				{
					return System.Convert.ToString(entity.VersionId);
				}
				
				set
				{
					// Null or empty text clears the value; Guid.Parse throws on malformed text.
					if (value == null || value.Length == 0) entity.VersionId = null;
					else entity.VersionId = System.Guid.Parse(value);
				}
			}
				
			/// <summary>
			/// Maps to Version.Version
			/// </summary>
			public string Version
			{
				get	
				{
					return System.Convert.ToString(entity.Version);
				}
				
				set
				{
					// Null or empty text clears Version; non-numeric text
					// throws FormatException.
					if (value == null || value.Length == 0) entity.Version = null;
					else entity.Version = System.Convert.ToInt32(value);
				}
			}
				
			/// <summary>
			/// Maps to Version.MigrationDate
			/// </summary>
			public string MigrationDate
			{
				get	
				{
					return System.Convert.ToString(entity.MigrationDate);
				}
				
				set
				{
					// Null or empty text clears the date; other text is parsed with the
					// current culture.
					if (value == null || value.Length == 0) entity.MigrationDate = null;
					else entity.MigrationDate = System.Convert.ToDateTime(value);
				}
			}
		}
		#endregion
		
		#endregion
	}
}
