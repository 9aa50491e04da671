/*
 * Abstract entity base for rows of the GlobalSettings table, with an integer Dsn key and string
 * Section, Key and Value fields. Properties read and write through the base entity's typed getters
 * and setters and raise a change notification when the setter reports a change. Loading by key
 * goes either through a dynamic query or through the stored procedure named in the metadata,
 * chosen by the connection's access type or by the caller. SetProperty routes text input through
 * the nested esStrings wrapper, which converts it to the typed properties.
 */
using System;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'GlobalSettings' table
	/// </summary>

    [Serializable]
    [System.Runtime.Serialization.DataContract]
    abstract public class esGlobalSettings : esEntity
	{
        /// <summary>
        /// Marked NonSerialized, so after deserialization the wrapper is null and str() creates a
        /// new one.
        /// </summary>
        [System.NonSerialized]
        private esStrings esstrings;

        public esGlobalSettings()
        {
        }

        /// <summary>
        /// Picks the load path from the entity's current connection: DynamicSQL builds a query, and
        /// any other access type calls the stored procedure.
        /// </summary>
        public virtual bool LoadByPrimaryKey(System.Int32 dsn)
        {
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(dsn);
            else
                return LoadByPrimaryKeyStoredProcedure(dsn);
        }

        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 dsn)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(dsn);
            else
                return LoadByPrimaryKeyStoredProcedure(dsn);
        }

        /// <summary>
        /// Filters on Dsn equal to the key and loads through Load(query), which makes that query
        /// the entity's current one.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(System.Int32 dsn)
        {            
            GlobalSettingsQuery query = new GlobalSettingsQuery();
            query.Where(query.Dsn == dsn);
            return Load(query);            
        }

		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 dsn)
		{
			esParameters parms = new esParameters();
			// The parameter is named Dsn, so the procedure named by es.spLoadByPrimaryKey is
			// called with a parameter of that name.
			parms.Add("Dsn",dsn);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Int32? Dsn
		{
			get
			{
				// The underlying column is named DSN, while the property is Dsn.
				return base.GetSystemInt32("DSN");
			}
			
			set
			{
				if(base.SetSystemInt32("DSN", value))
					this.OnPropertyChanged("Dsn");
			}
		}
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Section
		{
			get
			{
				return base.GetSystemString("Section");
			}
			
			set
			{
				if(base.SetSystemString("Section", value))
					this.OnPropertyChanged("Section");
			}
		}
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Key
		{
			get
			{
				return base.GetSystemString("Key");
			}
			
			set
			{
				if(base.SetSystemString("Key", value))
					this.OnPropertyChanged("Key");
			}
		}
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Value
		{
			get
			{
				return base.GetSystemString("Value");
			}
			
			set
			{
				if(base.SetSystemString("Value", value))
					this.OnPropertyChanged("Value");
			}
		}
		
		/// <summary>
		/// Applies each key through SetProperty in the dictionary's enumeration order. A key that
		/// is neither a property nor a column throws and leaves the earlier keys already applied.
		/// </summary>
		override public void SetProperties(IDictionary values)
        {
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        override public void SetProperty(string name, object value)
        {
            // A name is checked first as a property name and then as a raw column name; a raw
            // column is set without conversion.
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // A null or string value is converted through esStrings, so "7" sets Dsn to 7.
                // Only the four listed names are handled; any other property name falls to the
                // default and does nothing.
                if (value == null || value is string)
                {
                    switch (name)
                    {
                        // Convert.ToInt32 throws FormatException on non-numeric text; null or
                        // empty text clears Dsn.
                        case "Dsn": this.str().Dsn = (string)value; break;
                        
                        case "Section": this.str().Section = (string)value; break;
                        
                        case "Key": this.str().Key = (string)value; break;
                        
                        case "Value": this.str().Value = (string)value; break;
                        
                        default: break;
                    }
                }
                else
                {
                    // For values that are not strings, only Dsn is handled; Section, Key or Value
                    // given such a value are left unchanged.
                    switch (name)
                    {
                        case "Dsn":

                            // Only a boxed Int32 is assigned. Another numeric type, such as a
                            // long, leaves Dsn unchanged, yet the change notification below is
                            // still raised.
                            if (value == null || value is System.Int32)
                                this.Dsn = (System.Int32?)value;
                            this.OnPropertyChanged("Dsn");
                            break;
                        
                        default: break;
                    }
                }
            }
            else if (this.ContainsColumn(name))
            {
                this.SetColumn(name, value);
            }
            else
            {
                // Thrown for a name that is neither a property nor a column, naming it in the
                // message.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }

        /// <summary>
        /// Creates the wrapper lazily once per entity and reuses it afterwards.
        /// </summary>
        public esStrings str()
        {
            if (this.esstrings == null)
            {
                this.esstrings = new esStrings(this);
            }

            return this.esstrings;

        }
		
        protected override IMetadata Meta
        {
            get { return GlobalSettingsMetadata.Meta(); }
        }

        /// <summary>
        /// Created on first use and wired to this entity through InitQuery.
        /// </summary>
        public GlobalSettingsQuery Query
        {
            get
            {
                if (null == query)
                {
                    query = new GlobalSettingsQuery();
                    this.InitQuery(query);
                }
                return query;
            }
        }

        /// <summary>
        /// Stores the given query as the current one before loading, so the Query getter returns it
        /// instead of creating a new one.
        /// </summary>
        public bool Load(GlobalSettingsQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        /// <summary>
        /// Routes load results to OnQueryLoaded. The query gets this entity's connection only when
        /// it has none, so a connection set on the query beforehand is kept.
        /// </summary>
        protected void InitQuery(GlobalSettingsQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;

            if (!query.es2.HasConnection)
            {
                query.es2.Connection = ((IEntity)this).Connection;
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        private GlobalSettingsQuery query;
		
    	

		#region esStrings
		public sealed class esStrings
		{
			public esStrings(esGlobalSettings entity)
			{
				this.entity = entity;
			}
			
	
			/// <summary>
			/// Exposes Dsn as text: 42 reads as "42", and null reads as an empty string because
			/// Convert.ToString returns empty for a null object. Setting null or "" clears Dsn.
			/// </summary>
			public System.String Dsn
			{
				get
				{
					return System.Convert.ToString(entity.Dsn);
				}
				
				set
				{
					if (value == null || value.Length == 0) entity.Dsn = null;
					else entity.Dsn = System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String Section
			{
				get
				{
					// Returns the stored string as is, null included.
					System.String data = entity.Section;
					return data == null ? null : data;
				}
				
				set	{ entity.Section = value; }
			}
			
	
			public System.String Key
			{
				get
				{
					System.String data = entity.Key;
					return data == null ? null : data;
				}
				
				set	{ entity.Key = value; }
			}
			
	
			public System.String Value
			{
				get
				{
					System.String data = entity.Value;
					return data == null ? null : data;
				}
				
				set	{ entity.Value = value; }
			}
			

			private esGlobalSettings entity;
		}
		#endregion
	}
}
