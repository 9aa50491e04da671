/*
 * Defines the abstract base for a Permission entity over four columns (PermissionID, Description,
 * ComponentPermission, Type), built on the EntitySpaces esEntity base class. Loading by primary
 * key goes either through a PermissionQuery filtered on PermissionID or through the stored
 * procedure named by es.spLoadByPrimaryKey. Each typed property reads and writes its column
 * through the base getters and setters, and raises OnPropertyChanged only when the setter reports
 * a change. SetProperty and the nested esStrings class let callers set columns from text,
 * converting it into the typed properties. The entity keeps one PermissionQuery, which Load and
 * Query share and InitQuery wires to this entity's connection and load callback.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.ComponentModel;


using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esPermission : EntitySpaces.Core.esEntity
	{
        /// <summary>
        /// Created lazily by str() and not serialized, so after deserialization the first str()
        /// call builds a fresh wrapper.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;

		/// <summary>
		/// Shared by Query, Load and LoadByPrimaryKeyDynamic; each call to Load replaces it.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMemberAttribute]
		private PermissionQuery query;	

		public esPermission()
		{
		}
		
		/// <summary>
		/// The connection's SqlAccessType decides the path: DynamicSQL builds a query, and any
		/// other value calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(Int32 permissionID)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(permissionID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(permissionID);
			}
		}

        /// <summary>
        /// Same choice as the other overload, but the caller picks the access type and the
        /// connection's setting is ignored.
        /// </summary>
        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, Int32 permissionID)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
            {
                return LoadByPrimaryKeyDynamic(permissionID);
            }
            else
            {
                return LoadByPrimaryKeyStoredProcedure(permissionID);
            }
        }

		private bool LoadByPrimaryKeyDynamic(Int32 permissionID)
		{
			// A new query is built on every call, and Load then stores it as this entity's query,
			// so Query afterwards returns this filtered query.
			PermissionQuery query = new PermissionQuery();
			query.Where(query.PermissionID == permissionID);
			
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(Int32 permissionID)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's parameter, and the procedure
			// name comes from es.spLoadByPrimaryKey.
			parms.Add("PermissionID", permissionID);

			return base.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}		

		#region Properties
	
      	/// <summary>
      	/// Maps to Permission.PermissionID
      	/// </summary> 
      	[DataMember(EmitDefaultValue=false)] 
		virtual public System.Int32? PermissionID
		{
            get
            {
                return base.GetSystemInt32("PermissionID");
            }
			
			set
			{
				if(base.SetSystemInt32("PermissionID", value))
				{
					this.OnPropertyChanged("PermissionID");
				}
			}
		} 
		
      	/// <summary>
      	/// Maps to Permission.Description
      	/// </summary> 
      	[DataMember(EmitDefaultValue=false)] 
		virtual public System.String Description
		{
            get
            {
                return base.GetSystemString("Description");
            }
			
			set
			{
				if(base.SetSystemString("Description", value))
				{
					this.OnPropertyChanged("Description");
				}
			}
		} 
		
      	/// <summary>
      	/// Maps to Permission.ComponentPermission
      	/// </summary> 
      	[DataMember(EmitDefaultValue=false)] 
		virtual public System.Int32? ComponentPermission
		{
            get
            {
                return base.GetSystemInt32("ComponentPermission");
            }
			
			set
			{
				if(base.SetSystemInt32("ComponentPermission", value))
				{
					this.OnPropertyChanged("ComponentPermission");
				}
			}
		} 
		
      	/// <summary>
      	/// Maps to Permission.Type
      	/// </summary> 
      	[DataMember(EmitDefaultValue=false)] 
		virtual public System.Int32? Type
		{
            get
            {
                return base.GetSystemInt32("Type");
            }
			
			set
			{
				if(base.SetSystemInt32("Type", value))
				{
					this.OnPropertyChanged("Type");
				}
			}
		} 
		
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Keys are applied in turn through SetProperty; an unknown name throws part way through
		/// and leaves the earlier keys already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Names that map to a column take the string or typed path below; otherwise a name known
		/// to ContainsColumn is stored with SetColumn, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values are parsed through str(), so the string "7" for Type
				// becomes 7. Description is only handled on this path.
				if(value == null || value is string)
				{
			        switch (name)
			        {
						case "PermissionID"				:					
							this.str().PermissionID = (string)value; 							
							break;
							
						case "Description"				:					
							this.str().Description = (string)value; 							
							break;
							
						case "ComponentPermission"				:					
							this.str().ComponentPermission = (string)value; 							
							break;
							
						case "Type"				:					
							this.str().Type = (string)value; 							
							break;
							

						default:
							break;
			        }				
				}
				else
				{
			        switch (name)
			        {
						case "PermissionID"				:					
							
							// Only a boxed Int32 or null is assigned, so a long 5 is skipped, but
							// PermissionChanged is still raised afterwards.
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.PermissionID = (System.Int32?)value;									

							this.OnPropertyChanged("PermissionID");							
							break;
						
						case "ComponentPermission"				:					
							
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.ComponentPermission = (System.Int32?)value;									

							this.OnPropertyChanged("ComponentPermission");							
							break;
						
						case "Type"				:					
							
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.Type = (System.Int32?)value;									

							this.OnPropertyChanged("Type");							
							break;
						
						default:
							break;
					}				
				}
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
		
		/// <summary>
		/// Builds the wrapper on first use and returns that same instance on later calls.
		/// </summary>
		public esStrings str()
		{
			if (this.esstrings == null)
			{
				this.esstrings = new esStrings(this);
			}
			
			return this.esstrings;
		}		

		/// <summary>
		/// A text view over the entity that stores nothing itself: every get and set goes through
		/// the entity's typed properties.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPermission entity) 
			{ 
				this.entity = entity; 
			}	
			
			public System.String PermissionID
			{
				get 
				{ 
					System.Int32? data = entity.PermissionID;
					// Convert.ToString on a null Int32? returns an empty string, not null.
					return Convert.ToString(data); 
				}
				
				set 
				{ 
					// Null or empty text gives null; Convert.ToInt32 throws FormatException on
					// non-numeric text, e.g. "12" gives 12.
					entity.PermissionID = string.IsNullOrEmpty(value) ? (System.Int32?) null : Convert.ToInt32(value);
				}
			}
			
			public System.String Description
			{
				get 
				{ 
					System.String data = entity.Description;
					// Unlike the integer columns, a null Description is returned as null.
					return data == null ? null : Convert.ToString(data) ; 
				}
				
				set 
				{ 
					entity.Description = (value == null) ? (System.String) null : Convert.ToString(value);
				}
			}
			
			public System.String ComponentPermission
			{
				get 
				{ 
					System.Int32? data = entity.ComponentPermission;
					return Convert.ToString(data); 
				}
				
				set 
				{ 
					entity.ComponentPermission = string.IsNullOrEmpty(value) ? (System.Int32?) null : Convert.ToInt32(value);
				}
			}
			
			public System.String Type
			{
				get 
				{ 
					System.Int32? data = entity.Type;
					// A null Type is returned explicitly as an empty string.
					return data == null ? string.Empty : Convert.ToString(data) ; 
				}
				
				set 
				{ 
					// As with the other integer columns, null or empty text maps back to a null Type
					// rather than 0.
					entity.Type = string.IsNullOrEmpty(value) ? (System.Int32?) null : Convert.ToInt32(value);
				}
			}
			

			
			private esPermission entity;
		}
		#endregion

		
	    #region Query Logic		
		/// <summary>
		/// SetProperty uses this metadata to decide whether a name is a mapped column.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return PermissionMetadata.Meta(); }
		}	

		/// <summary>
		/// Created on first access and wired by InitQuery, so later reads return the same query and
		/// its accumulated conditions.
		/// </summary>
		public PermissionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PermissionQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// The passed query replaces the stored one before loading, so Query.Load runs on this same
		/// object.
		/// </summary>
		public bool Load(PermissionQuery query) 
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(PermissionQuery query)
		{
			// The load callback sends the fetched rows back into this entity through
			// OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one inherits the
			// entity's connection.
			if (!query.es2.HasConnection) 
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}	
		#endregion
	}
}
