/*
 * Base types for a settings row keyed by a Guid, holding section, key and value text plus an
 * optional mandator id. The entity reads and writes each column through the esEntity typed getters
 * and setters, and can load one row by id with either a dynamic query or a stored procedure.
 * Loosely typed input goes through SetProperty and the nested esStrings converter into the typed
 * properties. The entity, collection and query classes share one metadata source, and the entity
 * and the collection each keep a lazily built query that takes its load callback and connection
 * from its owner before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DataContract]	abstract public class esSettings : esEntity
	{
        /// <summary>
        /// Cached related Mandator; the MandatorId setter clears it whenever the stored id changes.
        /// </summary>
        [CLSCompliant(false)] protected internal Mandator _UpToMandatorByMandatorId;

		public esSettings()
		{
		}


		/// <summary>
		/// Picks the load path from the connection's configured access type and returns whatever
		/// that path's Load returns.
		/// </summary>
		virtual public bool LoadByPrimaryKey(System.Guid settingsId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(settingsId);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(settingsId);
			}
		}

		/// <summary>
		/// Same as the overload above, but the caller's access type overrides the connection
		/// setting.
		/// </summary>
		virtual public bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid settingsId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(settingsId);
			else
				return LoadByPrimaryKeyStoredProcedure(settingsId);
		}

        private bool LoadByPrimaryKeyDynamic(System.Guid settingsId)
		{
			// Going through Load(query) makes this query the entity's own and gives it this
			// entity's connection.
			SettingsQuery query = new SettingsQuery();
			query.Where(query.SettingsId == settingsId);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid settingsId)
        {
            esParameters parms = new esParameters();
			// The parameter name has to match the SettingsId parameter of the stored procedure
			// named by spLoadByPrimaryKey.
			parms.Add("SettingsId",settingsId);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		/// <summary>
		/// 'SettingsId' overripe helper function for esEntity classes. 
		/// Allows Developers to generate cleaner code. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? SettingsId
		{
			get
			{
				return this.GetSystemGuid(SettingsMetadata.ColumnNames.SettingsId);
			}
			
			set
			{
				if(this.SetSystemGuid(SettingsMetadata.ColumnNames.SettingsId, value))
					this.OnPropertyChanged("SettingsId");
			}
		}		
		
		/// <summary>
		/// 'Section' overripe helper function for esEntity classes. 
		/// Allows Developers to generate cleaner code. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Section
		{
			get
			{
				return this.GetSystemString(SettingsMetadata.ColumnNames.Section);
			}
			
			set
			{
				if(this.SetSystemString(SettingsMetadata.ColumnNames.Section, value))
					this.OnPropertyChanged("Section");
			}
		}		
		
		/// <summary>
		/// 'Key' overripe helper function for esEntity classes. 
		/// Allows Developers to generate cleaner code. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Key
		{
			get
			{
				return this.GetSystemString(SettingsMetadata.ColumnNames.Key);
			}
			
			set
			{
				if(this.SetSystemString(SettingsMetadata.ColumnNames.Key, value))
					this.OnPropertyChanged("Key");
			}
		}		
		
		/// <summary>
		/// 'Value' overripe helper function for esEntity classes. 
		/// Allows Developers to generate cleaner code. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Value
		{
			get
			{
				return this.GetSystemString(SettingsMetadata.ColumnNames.Value);
			}
			
			set
			{
				if(this.SetSystemString(SettingsMetadata.ColumnNames.Value, value))
					this.OnPropertyChanged("Value");
			}
		}		
		
		/// <summary>
		/// 'MandatorId' overripe helper function for esEntity classes. 
		/// Allows Developers to generate cleaner code. 
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? MandatorId
		{
			get
			{
				return this.GetSystemInt32(SettingsMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
				// The typed setter reports whether the stored value changed, and the events are
				// raised only in that case.
				if(this.SetSystemInt32(SettingsMetadata.ColumnNames.MandatorId, value))
				{
					// Dropping the cached Mandator keeps it from pointing at the row for the old
					// id.
					this._UpToMandatorByMandatorId = null;
					
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}		

		/// <summary>
		/// Keys are applied in enumeration order, so an unknown name throws after the earlier keys
		/// have already been set.
		/// </summary>
		override public void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Resolves the name in three tiers: a mapped column goes through the typed properties, an
		/// extra column goes through SetColumn, and any other name throws.
		/// </summary>
		override public void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				
				// Null falls into this string branch. For SettingsId the str() setter then
				// tries to convert null, which does not yield a null id.
				if (value == null || value is string)
				{
					
					// Use the strongly typed property
					switch (name)
					{
						case "SettingsId": str().SettingsId = (string)value; break;						
						case "Section": str().Section = (string)value; break;						
						case "Key": str().Key = (string)value; break;						
						case "Value": str().Value = (string)value; break;						
						// For example, SetProperty("MandatorId", "7") converts "7" to 7 through
						// esStrings, while a boxed int 7 takes the other branch and is assigned
						// directly.
						case "MandatorId": str().MandatorId = (string)value; break;
						default:
							break;
					}
				}
				else
				{
					// Only the two non-string columns are handled here, so a non-string value for
					// Section, Key or Value matches no case and leaves the column unchanged.
					switch (name)
					{
						case "SettingsId":

							if (value == null || value is System.Guid)
								this.SettingsId = (System.Guid?)value;
							OnPropertyChanged("SettingsId");
							break;
						
						case "MandatorId":

							if (value == null || value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							OnPropertyChanged("MandatorId");
							break;
					
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Extra columns, such as those brought in by a join, are stored as plain objects
				// without conversion.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
				
		}

		/// <summary>
		/// The converter is created once and reused; since the field is not serialized, it is
		/// rebuilt here after deserialization.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}	
		
		#region esStrings - Partial Class (Dynamic only)
	
		/// <summary>
		/// Used to set/get and Convert the Column Values as Strings.
		///	Useful when you need to set a value from a string.
		///	
		///	e.g. entity.str().SomeNumber = "4";
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esSettings entity)
			{
				this.entity = entity;
			}
	
			public System.String SettingsId
			{
				get
				{
					System.Guid? data = entity.SettingsId;
					return Convert.ToString(data);
				}
				
				set
				{
					// Text that is not a valid Guid format throws, and null throws as well.
					entity.SettingsId = new System.Guid(value);
				}
			}
		
			public System.String Section
			{
				get
				{
					System.String data = entity.Section;
					return Convert.ToString(data);
				}
				
				set
				{
					entity.Section = System.Convert.ToString(value);
				}
			}
		
			public System.String Key
			{
				get
				{
					System.String data = entity.Key;
					return Convert.ToString(data);
				}
				
				set
				{
					entity.Key = System.Convert.ToString(value);
				}
			}
		
			public System.String Value
			{
				get
				{
					System.String data = entity.Value;
					return Convert.ToString(data);
				}
				
				set
				{
					entity.Value = System.Convert.ToString(value);
				}
			}
		
			public System.String MandatorId
			{
				get
				{
					System.Int32? data = entity.MandatorId;
					// A missing id reads back as an empty string, not null.
					return Convert.ToString(data);
				}
				
				set
				{
					// Null clears the id, and text that is not an integer throws.
					entity.MandatorId = value == null ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
		
			private esSettings entity;
		}
		#endregion
		
	
		protected override IMetadata Meta
		{
			get { return SettingsMetadata.Meta(); }
		}
	
				
		/// <summary>
		/// Built on first access so callers can add conditions before loading; later accesses
		/// return the same instance.
		/// </summary>
		public SettingsQuery Query
		{
			get
			{
				if (_query == null)
				{
					_query = new SettingsQuery();
					this.InitQuery(_query);
				}
	
				return _query;
			}
		}

		/// <summary>
		/// Replaces any query held before, so Query afterwards returns the one passed in.
		/// </summary>
		public bool Load(SettingsQuery query)
		{
			_query = query;
			this.InitQuery(_query);
			return _query.Load();
		}		
		
		/// <summary>
		/// Has to run before the query loads, so that loaded rows reach OnQueryLoaded on this
		/// entity.
		/// </summary>
		protected void InitQuery(SettingsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept, which allows loading from a different
			// database.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		#region Private Methods, Variables, Properties
		
		[NonSerialized]
		private esStrings esstrings = null;
		
		#endregion
		
		[IgnoreDataMember]
		private SettingsQuery _query = null;
	}


	[Serializable]
	abstract public class esSettingsCollection : esEntityCollection<Settings>
	{
		protected override IMetadata Meta
		{
			get { return SettingsMetadata.Meta(); }
		}

		/// <summary>
		/// Collection name that the EntitySpaces base uses for this collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "SettingsCollection";
		}

		[BrowsableAttribute( false )]
		public SettingsQuery Query
		{
			get
			{
				if (_query == null)
				{
					_query = new SettingsQuery();
					this.InitQuery(_query);
				}
	
				return _query;
			}
		}

		public bool Load(SettingsQuery query)
		{
			_query = query;
			this.InitQuery(_query);
			return _query.Load();
		}

		public bool RetryOperations = true;

		/// <summary>
		/// Clearing the flag makes any Save call made while the retry helper runs go straight to
		/// base.Save, so it does not re-enter the helper.
		/// </summary>
		public override void Save()
		{
			// Automatic save retry for resource busy / deadlocks on the database
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// Restored in finally so that a failed save does not leave retries switched
					// off for later calls.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Private Methods, Variables, Properties

		private SettingsQuery _query = null;

        /// <summary>
        /// Lazily creates the same shared query that the Query property returns, so both see the
        /// same conditions.
        /// </summary>
        protected override esDynamicQuery GetDynamicQuery()
		{
			if (this._query == null)
			{
				this._query = new SettingsQuery();
				this.InitQuery(this._query);
			}

			return this._query;
		}
	
		protected void InitQuery(SettingsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast throws if the base passes a query that is not a SettingsQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((SettingsQuery)query);
		}

		#endregion
		
		
	}




	[Serializable]
	abstract public class esSettingsQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get { return SettingsMetadata.Meta(); }
		}
		
		/// <summary>
		/// Each access returns a new item bound to this query, column name and type, used in
		/// conditions such as query.SettingsId == id.
		/// </summary>
		public esQueryItem SettingsId
		{
			get { return new esQueryItem(this, SettingsMetadata.ColumnNames.SettingsId, esSystemType.Guid); }
		}

		public esQueryItem Section
		{
			get { return new esQueryItem(this, SettingsMetadata.ColumnNames.Section, esSystemType.String); }
		}

		public esQueryItem Key
		{
			get { return new esQueryItem(this, SettingsMetadata.ColumnNames.Key, esSystemType.String); }
		}

		public esQueryItem Value
		{
			get { return new esQueryItem(this, SettingsMetadata.ColumnNames.Value, esSystemType.String); }
		}

		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, SettingsMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		}

	}

}
