/*
 * Abstract EntitySpaces entity base for a ClientRegistration row with columns Id, MachineName,
 * LastAccess and LastUser. Loading by primary key picks either a dynamic query or a stored
 * procedure from the SQL access type. Typed properties read and write through the esEntity column
 * helpers and raise change notification only when a value really changes. SetProperty routes
 * string values through the nested esStrings converters and typed values straight to the
 * properties. A query object is created lazily and wired to this entity's connection and load
 * callback before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    [Serializable]
    [DataContract]
    public abstract class esClientRegistration : esEntity
    {
        /// <summary>
        /// Not serialized, so after deserialization it is null until str() recreates it.
        /// </summary>
        [NonSerialized]
        private esClientRegistration.esStrings esstrings;

        /// <summary>
        /// For Basic Loading Pattern
        /// </summary>
        public virtual bool LoadByPrimaryKey(int id)
        {
            // The connection's configured access type decides the load path; the overload below
            // lets callers override it per call.
            if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL) 
                return LoadByPrimaryKeyDynamic(id); 
            else
                return LoadByPrimaryKeyStoredProcedure(id);
        }

        /// <summary>
        /// For Basic Loading Pattern
        /// </summary>
        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, int id)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL) 
                return LoadByPrimaryKeyDynamic(id); 
            else
                return LoadByPrimaryKeyStoredProcedure(id);
        }

        private bool LoadByPrimaryKeyDynamic(int id)
        {
            // Built without a connection; Load below passes it through InitQuery, which gives it
            // this entity's connection.
            ClientRegistrationQuery query = new ClientRegistrationQuery();
            query.Where(query.Id == id);
            return Load(query);
        }

        private bool LoadByPrimaryKeyStoredProcedure(int id)
        {
            esParameters parms = new esParameters();
            parms.Add("Id", id);
            // The stored procedure name comes from the entity's spLoadByPrimaryKey setting and
            // receives the key as parameter "Id".
            return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
    	public virtual System.Int32? Id
    	{
    		get
    		{
    			return base.GetSystemInt32("Id");
    		}
    		
    		set
    		{
    			// SetSystemInt32 reports whether the stored value changed, so assigning the same
    			// value raises no PropertyChanged.
    			if(base.SetSystemInt32("Id", value))
    				this.OnPropertyChanged("Id");
    		}
    	}
    	[DataMember(EmitDefaultValue = false)]
    	public virtual System.String MachineName
    	{
    		get
    		{
    			return base.GetSystemString("MachineName");
    		}
    		
    		set
    		{
    			if(base.SetSystemString("MachineName", value))
    				this.OnPropertyChanged("MachineName");
    		}
    	}
    	[DataMember(EmitDefaultValue = false)]
    	public virtual System.DateTime? LastAccess
    	{
    		get
    		{
    			return base.GetSystemDateTime("LastAccess");
    		}
    		
    		set
    		{
    			if(base.SetSystemDateTime("LastAccess", value))
    				this.OnPropertyChanged("LastAccess");
    		}
    	}
    	[DataMember(EmitDefaultValue = false)]
    	public virtual System.String LastUser
    	{
    		get
    		{
    			return base.GetSystemString("LastUser");
    		}
    		
    		set
    		{
    			if(base.SetSystemString("LastUser", value))
    				this.OnPropertyChanged("LastUser");
    		}
    	}
    	#endregion
        
    	#region String Properties

    	/// <summary>
    	/// Applies each key of the dictionary in turn through SetProperty, so one unknown name
    	/// throws partway and leaves the earlier keys already set.
    	/// </summary>
    	public override void SetProperties(IDictionary values)
    	{
    		foreach (string propertyName in values.Keys)
    			this.SetProperty(propertyName, values[propertyName]);
    	}
    	
    	public override void SetProperty(string name, object value)
    	{
    		if (this.Meta.Columns.FindByPropertyName(name) != null)
    		{
    			// String or null values go through the esStrings converters, so "42" sets Id to 42
    			// and "" sets it to null; a non-numeric string throws FormatException.
    			if (value == null || value is string)
    			{
    				switch (name)
    				{

    					case "Id": this.str().Id = (string)value; break;							
    					case "MachineName": this.str().MachineName = (string)value; break;							
    					case "LastAccess": this.str().LastAccess = (string)value; break;							
    					case "LastUser": this.str().LastUser = (string)value; break;							
    					default: break;
    				}
    			}
    			else
    			{
    				// Typed values are handled only for Id and LastAccess, and only when the value
    				// has the exact column type; a non-string value for MachineName or LastUser is
    				// ignored.
    				switch (name)
    				{
    				
    					case "Id":
    						if (value == null || value is System.Int32)
    							this.Id = (System.Int32?)value;
    						this.OnPropertyChanged("Id");
    						break;
    					
    					case "LastAccess":
    						if (value == null || value is System.DateTime)
    							this.LastAccess = (System.DateTime?)value;
    						this.OnPropertyChanged("LastAccess");
    						break;
    					
    					default: break;
    				}
    			}
    		}
    		else
    		{
    			// Names that are not mapped properties can still set extra columns present in the
    			// loaded data; anything else throws with the name in the message.
    			if (this.ContainsColumn(name))
    			{
    				base.SetColumn(name, value);
    			}
    			else
    			{
    				throw new Exception("SetProperty Error: '" + name + "' not found");
    			}
    		}
    	}

        /// <summary>
        /// Created once per entity and reused, so repeated calls return the same wrapper.
        /// </summary>
        public esClientRegistration.esStrings str()
        {
            if (esstrings == null)
            {
                esstrings = new esClientRegistration.esStrings(this);
            }
            return esstrings;
        }
        
        protected override IMetadata Meta
        {
            get
            {
                return ClientRegistrationMetadata.Meta();
            }
        }

        #endregion
        
    	[IgnoreDataMember]
        private ClientRegistrationQuery query;
        #region Query Logic
        
        /// <summary>
        /// Created on first access and wired through InitQuery, so a query built this way loads
        /// into this entity.
        /// </summary>
        public ClientRegistrationQuery Query
        {
            get
            {
    			if(query == null)
    			{
    				query = new ClientRegistrationQuery();
                	InitQuery(query);
    			}
                    
                return query;
            }
        }

        public bool Load(ClientRegistrationQuery query)
        {
            // Replaces any earlier query, so the Query property afterwards returns this one.
            this.query = query;
    		InitQuery(this.query);
            return this.Query.Load();
        }

    	protected void InitQuery(ClientRegistrationQuery query)
    	{
    		// The query's load callback is set to this entity's OnQueryLoaded.
    		query.OnLoadDelegate = this.OnQueryLoaded;

    		// A connection already set on the query is kept; only a query without one takes this
    		// entity's connection.
    		if (!query.es2.HasConnection)
    			query.es2.Connection = ((IEntity)this).Connection;
    	}

       	#endregion

        #region String
    	
    	/// <summary>
    	/// Exposes each column as a string for text-based binding and for SetProperty, converting
    	/// on every get and set.
    	/// </summary>
    	public sealed class esStrings
    	{
    		/// <summary>
    		/// Initializes a new instance of the <see cref="esClientRegistration.esStrings"/> class.
    		/// </summary>
    		/// <param name="entity">The underlying source entity of this esStrings object</param>
    		public esStrings(esClientRegistration entity)
    		{
    			this.entity = entity;
    		}

    		#region Private Members

    		private esClientRegistration entity;

    		#endregion
    		
    		#region Properties	
    		#region Id

    		/// <summary>
    		/// Corresponds to column: Id
    		/// </summary>
    		public string Id
    		{
    			get
    			{
    				// A null Id reads as an empty string, because the nullable value passes
    				// through Convert.ToString(object).
    				return Convert.ToString(this.entity.Id);
    			}
    			set
    			{
    				// A null or empty string sets Id to null. A non-numeric string throws
    				// FormatException.
    				if (value == null || value.Length == 0) this.entity.Id = null;
    				else this.entity.Id = Convert.ToInt32(value);
    			}
    		}
    		
    		#endregion
    		#region MachineName

    		/// <summary>
    		/// Corresponds to column: MachineName
    		/// </summary>
    		public string MachineName
    		{
    			get
    			{
    				// Unlike Id and LastAccess, a null MachineName stays null, since
    				// Convert.ToString(string) returns its argument as is.
    				return Convert.ToString(this.entity.MachineName);
    			}
    			set
    			{
    				this.entity.MachineName = Convert.ToString(value);
    			}
    		}
    		
    		#endregion
    		#region LastAccess

    		/// <summary>
    		/// Corresponds to column: LastAccess
    		/// </summary>
    		public string LastAccess
    		{
    			get
    			{
    				// Formats with the current culture, and a null value reads as an empty string;
    				// the setter's Convert.ToDateTime also parses with the current culture.
    				return Convert.ToString(this.entity.LastAccess);
    			}
    			set
    			{
    				// A null or empty string sets LastAccess to null. An unparsable
    				// string throws FormatException.
    				if (value == null || value.Length == 0) this.entity.LastAccess = null;
    				else this.entity.LastAccess = Convert.ToDateTime(value);
    			}
    		}
    		
    		#endregion
    		#region LastUser

    		/// <summary>
    		/// Corresponds to column: LastUser
    		/// </summary>
    		public string LastUser
    		{
    			get
    			{
    				return Convert.ToString(this.entity.LastUser);
    			}
    			set
    			{
    				// Stores the string as is, null included.
    				this.entity.LastUser = Convert.ToString(value);
    			}
    		}
    		
    		#endregion
    		
    		#endregion
    	}
    	
        #endregion
    	
    }
}
