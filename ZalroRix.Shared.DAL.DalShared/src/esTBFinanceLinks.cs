/*
 * Holds the typed fields of one TBFinanceLinks row. Each nullable property reads and writes its
 * column through the base entity's typed getters and setters, keyed by column name. Change
 * notifications are raised under the property name, and only when the setter reports a change.
 * LoadByPrimaryKey picks dynamic SQL or a stored procedure. SetProperty routes values by name:
 * text goes through the lazily created esStrings view, which parses it, and some non-text values
 * go to the typed setters. Loading runs through a cached TBFinanceLinksQuery, which InitQuery ties
 * to this entity's load callback and connection.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public abstract class esTBFinanceLinks : esEntity
	{
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		///   This overload uses the default <see cref="esSqlAccessType"/> which is Dynamic.
		///   It will load one or more records into an entity if the PK is not unique.
		/// </remarks>
		/// <param name="dsn">PK: This column is the Primary Key and may not contain NULL values.</param>
		/// <returns><c>true</c> if the entity is loaded sucessfully, <c>false</c> if not.</returns>
		public virtual bool LoadByPrimaryKey(System.Int32 dsn)
		{
			// The access type is read from the entity's connection. Anything other than DynamicSQL
			// falls through to the stored procedure path.
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(dsn);
			else
				return LoadByPrimaryKeyStoredProcedure(dsn);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary> 
		/// <remarks>This overload allows you to specify Dynamic SQL or a Stored Procedure as the method to load the entity.</remarks>
		/// <remarks>It will load one or more records into an entity if the PK is not unique.</remarks>
		/// <param name="dsn">PK: This column is the Primary Key and may not contain NULL values.</param>
		/// <returns><c>true</c> if the entity is loaded sucessfully, <c>false</c> if not.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 dsn)
		{
			// Same choice as the other overload, but the caller picks the access type.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(dsn);
			else
				return LoadByPrimaryKeyStoredProcedure(dsn);
		}

		private bool LoadByPrimaryKeyDynamic(System.Int32 dsn)
		{
			TBFinanceLinksQuery query = new TBFinanceLinksQuery();
			// Filters on Dsn equality. Load then replaces this entity's cached query, so Query
			// afterwards returns this filtered one.
			query.Where(query.Dsn == dsn);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 dsn)
		{
			esParameters parms = new esParameters();
			// The parameter name "Dsn" is passed together with the procedure name held in
			// es.spLoadByPrimaryKey.
			parms.Add("Dsn", dsn);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Parameters

		#endregion	
		
		#region Properties
		
		/// <summary>
		/// EmitDefaultValue=false omits a null value from data contract serialization.
		/// OnPropertyChanged fires only when SetSystemInt32 returns true.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Dsn
		{
			get
			{
				return base.GetSystemInt32(TBFinanceLinksMetadata.ColumnNames.Dsn);
			}
			
			set
			{
				if(base.SetSystemInt32(TBFinanceLinksMetadata.ColumnNames.Dsn, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Dsn);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Int16? Typ
		{
			get
			{
				return base.GetSystemInt16(TBFinanceLinksMetadata.ColumnNames.Typ);
			}
			
			set
			{
				if(base.SetSystemInt16(TBFinanceLinksMetadata.ColumnNames.Typ, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Typ);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? BankId
		{
			get
			{
				return base.GetSystemInt32(TBFinanceLinksMetadata.ColumnNames.BankId);
			}
			
			set
			{
				if(base.SetSystemInt32(TBFinanceLinksMetadata.ColumnNames.BankId, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.BankId);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String Icon
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.Icon);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.Icon, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Icon);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String Bezeichnung
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.Bezeichnung);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.Bezeichnung, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Bezeichnung);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String URLDe
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.URLDe);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.URLDe, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.URLDe);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String URLFr
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.URLFr);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.URLFr, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.URLFr);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String URLIt
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.URLIt);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.URLIt, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.URLIt);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String URLEn
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.URLEn);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.URLEn, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.URLEn);
			}
		}		

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String VALNERELClearingNo
		{
			get
			{
				return base.GetSystemString(TBFinanceLinksMetadata.ColumnNames.VALNERELClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(TBFinanceLinksMetadata.ColumnNames.VALNERELClearingNo, value))
					OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.VALNERELClearingNo);
			}
		}		
		
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Applies each key in turn through SetProperty. An unknown key throws partway through, and
		/// the values already set stay set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the string view, which parses them; for
				// example, SetProperty("BankId", "42") stores the Int32 42.
				if(value == null || value is System.String)
				{
					switch (name)
					{
						case "Dsn": this.str().Dsn = (string)value; break;
						case "Typ": this.str().Typ = (string)value; break;
						case "BankId": this.str().BankId = (string)value; break;
						case "Icon": this.str().Icon = (string)value; break;
						case "Bezeichnung": this.str().Bezeichnung = (string)value; break;
						case "URLDe": this.str().URLDe = (string)value; break;
						case "URLFr": this.str().URLFr = (string)value; break;
						case "URLIt": this.str().URLIt = (string)value; break;
						case "URLEn": this.str().URLEn = (string)value; break;
						case "VALNERELClearingNo": this.str().VALNERELClearingNo = (string)value; break;
					}
				}
				else
				{
					// Only Dsn, Typ and BankId have a case here. A value is assigned only when its
					// boxed type matches exactly, so a boxed long for Dsn is not stored.
					// Non-string values for the text properties, such as Icon, match no case and
					// are ignored.
					switch (name)
					{
						case "Dsn": 
							if (value == null || value is System.Int32)
								this.Dsn = (System.Int32?)value;
							OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Dsn);
							break;
						case "Typ": 
							if (value == null || value is System.Int16)
								this.Typ = (System.Int16?)value;
							OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.Typ);
							break;
						case "BankId": 
							if (value == null || value is System.Int32)
								this.BankId = (System.Int32?)value;
							OnPropertyChanged(TBFinanceLinksMetadata.PropertyNames.BankId);
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Handles a name that is not a metadata property but exists as a column on the
				// entity; the value is stored as-is under that column.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		/// <summary>
		/// Creates the view on first use and reuses that one instance for this entity afterwards.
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
		/// NonSerialized keeps the view out of binary serialization. After deserialization the
		/// field is null, so str() builds a new view.
		/// </summary>
		[System.NonSerialized]
		private esStrings esstrings = null;
		
		/// <summary>
		/// A text view over the entity: the getters turn null into String.Empty, and the setters
		/// parse text back into the typed properties.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esTBFinanceLinks entity)
			{
				this.entity = entity;
			}
			
			public System.String Dsn
			{
				get
				{
					System.Int32? data = entity.Dsn;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text, as the getter gives for a null Dsn, stores null.
					entity.Dsn = System.String.IsNullOrEmpty(value) ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
				
			public System.String Typ
			{
				get
				{
					System.Int16? data = entity.Typ;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Only null clears Typ. An empty string reaches Convert.ToInt16 and throws
					// FormatException, and text outside -32768..32767, such as "40000", throws
					// OverflowException.
					entity.Typ = value == null ? (System.Int16?)null : System.Convert.ToInt16(value);
				}
			}
				
			public System.String BankId
			{
				get
				{
					System.Int32? data = entity.BankId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// As with Typ, only null clears BankId; an empty string throws
					// FormatException.
					entity.BankId = value == null ? (System.Int32?)null : System.Convert.ToInt32(value);
				}
			}
				
			public System.String Icon
			{
				get
				{
					System.String data = entity.Icon;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null stays null, but reading it back gives String.Empty. The same holds for
					// the other text properties below.
					entity.Icon = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String Bezeichnung
			{
				get
				{
					System.String data = entity.Bezeichnung;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Bezeichnung = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String URLDe
			{
				get
				{
					System.String data = entity.URLDe;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.URLDe = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String URLFr
			{
				get
				{
					System.String data = entity.URLFr;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.URLFr = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String URLIt
			{
				get
				{
					System.String data = entity.URLIt;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.URLIt = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String URLEn
			{
				get
				{
					System.String data = entity.URLEn;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.URLEn = value == null ? null : System.Convert.ToString(value);
				}
			}
				
			public System.String VALNERELClearingNo
			{
				get
				{
					System.String data = entity.VALNERELClearingNo;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.VALNERELClearingNo = value == null ? null : System.Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// The entity whose typed properties this view reads and writes.
			/// </summary>
			private esTBFinanceLinks entity;
		}
		#endregion
		
		#region IEsEntity Members

		protected override IMetadata Meta
		{
			// Every entity shares the single metadata instance.
			get { return TBFinanceLinksMetadata.Meta(); }
		}
		
		#endregion

		#region Dynamic Query Support

		/// <summary>
		/// Created and initialized only on first access. Load replaces it with the query the caller
		/// passes in.
		/// </summary>
		public TBFinanceLinksQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new TBFinanceLinksQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}

		public bool Load(TBFinanceLinksQuery query)
		{
			// Stored first, so the Query getter below finds it non-null and returns this same
			// query without re-initializing it.
			this.query = query;
			
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}

		protected void InitQuery(TBFinanceLinksQuery query)
		{
			// Loaded rows flow back into this entity through OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// The entity's connection is copied only when the query has none, so a connection the
			// caller already set is kept.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}

		#endregion
		
		/// <summary>
		/// IgnoreDataMember keeps the cached query out of data contract serialization.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private TBFinanceLinksQuery query;
	}
}
