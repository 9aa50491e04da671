/*
 * Abstract EntitySpaces base for one Pain001BLevel row. It offers typed nullable accessors over
 * named columns, primary-key loading, string-based property setting and a lazily created query
 * bound to the entity. LoadByPrimaryKey either runs a dynamic query filtered on Pain001BLevelId or
 * calls the stored procedure named by the connection, depending on the access type. SetProperty
 * sends string or null values through the esStrings wrapper, which parses them into the typed
 * properties, and sends typed values straight to those properties. Changing Pain001FileId drops
 * the cached related Pain001File reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

/// <summary>
/// Encapsulates the 'Pain001BLevel' table
/// </summary>

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DataContract]
	abstract public class esPain001BLevel : esEntity
	{

		/// <summary>
		/// Cached parent Pain001File for the current Pain001FileId; the Pain001FileId setter sets
		/// it to null whenever that key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Pain001File _UpToPain001FileByPain001FileId;

		/// <summary>
		/// Created by the first str() call; it is not serialized, so a deserialized entity builds a
		/// new one on demand.
		/// </summary>
		[NonSerialized]
		private esPain001BLevel.esStrings esstrings;

		#region LoadByPrimaryKey
		/// <summary>
		/// Reads the access type from the entity's own connection; any type other than DynamicSQL
		/// takes the stored-procedure path.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid pain001BLevelId)
		{
			if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			{
				return this.LoadByPrimaryKeyDynamic(pain001BLevelId);
			}
			else
			{
				return this.LoadByPrimaryKeyStoredProcedure(pain001BLevelId);
			}
		}

		/// <summary>
		/// Same dispatch, but the caller supplies the access type instead of the connection's
		/// setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid pain001BLevelId)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			{
				return this.LoadByPrimaryKeyDynamic(pain001BLevelId);
			}
			else
			{
				return this.LoadByPrimaryKeyStoredProcedure(pain001BLevelId);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid pain001BLevelId)
		{
			Pain001BLevelQuery query = new Pain001BLevelQuery();
			query.Where(query.Pain001BLevelId == pain001BLevelId);
			
			// Load(query) also makes this query the entity's Query and wires up its load delegate
			// and connection.
			return this.Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid pain001BLevelId)
		{
			esParameters parms = new esParameters();
			parms.Add("Pain001BLevelId", pain001BLevelId);
			
			// The parameter name must match the procedure's parameter, and the procedure name
			// comes from the connection's spLoadByPrimaryKey.
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region Properties


		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> Pain001BLevelId 
		{
			get
			{
				return base.GetSystemGuid("Pain001BLevelId");
			}
			
			set
			{
				// The change notification fires only when SetSystemGuid returns true, and the
				// other setters follow the same pattern.
				if(base.SetSystemGuid("Pain001BLevelId", value))
					this.OnPropertyChanged("Pain001BLevelId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> Pain001FileId 
		{
			get
			{
				return base.GetSystemGuid("Pain001FileId");
			}
			
			set
			{
				if(base.SetSystemGuid("Pain001FileId", value))
				{
					// The cached parent belongs to the old key, so it is dropped, and a change for
					// the navigation property is raised before the key's own change.
					this._UpToPain001FileByPain001FileId = null;
					this.OnPropertyChanged("UpToPain001FileByPain001FileId");
					this.OnPropertyChanged("Pain001FileId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String PmtInfId 
		{
			get
			{
				return base.GetSystemString("PmtInfId");
			}
			
			set
			{
				if(base.SetSystemString("PmtInfId", value))
					this.OnPropertyChanged("PmtInfId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String PmtMtd 
		{
			get
			{
				return base.GetSystemString("PmtMtd");
			}
			
			set
			{
				if(base.SetSystemString("PmtMtd", value))
					this.OnPropertyChanged("PmtMtd");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Boolean> BtchBookg 
		{
			get
			{
				return base.GetSystemBoolean("BtchBookg");
			}
			
			set
			{
				if(base.SetSystemBoolean("BtchBookg", value))
					this.OnPropertyChanged("BtchBookg");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String InstrPrty 
		{
			get
			{
				return base.GetSystemString("InstrPrty");
			}
			
			set
			{
				if(base.SetSystemString("InstrPrty", value))
					this.OnPropertyChanged("InstrPrty");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> ReqdExctnDt 
		{
			get
			{
				return base.GetSystemDateTime("ReqdExctnDt");
			}
			
			set
			{
				if(base.SetSystemDateTime("ReqdExctnDt", value))
					this.OnPropertyChanged("ReqdExctnDt");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DebitAccount 
		{
			get
			{
				return base.GetSystemString("DebitAccount");
			}
			
			set
			{
				if(base.SetSystemString("DebitAccount", value))
					this.OnPropertyChanged("DebitAccount");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DebitBc 
		{
			get
			{
				return base.GetSystemString("DebitBc");
			}
			
			set
			{
				if(base.SetSystemString("DebitBc", value))
					this.OnPropertyChanged("DebitBc");
			}
		}
		#endregion

		#region String Properties

		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names are first matched against metadata property names. Names that are not
			// properties but are present as columns go to SetColumn, and any other name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null value always takes this text branch, so for Guid, bool and date columns
				// it reaches str() setters that treat it as clearing the column.
				if (value == null || value is string)
				{
					// String columns store the text through Convert.ToString, while Guid, bool and
					// date columns parse it, so malformed text throws inside those str() setters.
					switch (name)
					{
						case "Pain001BLevelId":
							this.str().Pain001BLevelId = (string)value;
							break;
						
						case "Pain001FileId":
							this.str().Pain001FileId = (string)value;
							break;
						
						case "PmtInfId":
							this.str().PmtInfId = (string)value;
							break;
						
						case "PmtMtd":
							this.str().PmtMtd = (string)value;
							break;
						
						case "BtchBookg":
							this.str().BtchBookg = (string)value;
							break;
						
						case "InstrPrty":
							this.str().InstrPrty = (string)value;
							break;
						
						case "ReqdExctnDt":
							this.str().ReqdExctnDt = (string)value;
							break;
						
						case "DebitAccount":
							this.str().DebitAccount = (string)value;
							break;
						
						case "DebitBc":
							this.str().DebitBc = (string)value;
							break;
					}
				}
				else
				{
					// Only the four non-string columns have a typed branch here. The type test
					// guards each cast, and the change notification is raised whether or not the
					// assignment ran.
					switch (name)
					{
						case "Pain001BLevelId":
							if (value == null || value is System.Guid)
								this.Pain001BLevelId = (System.Guid?)value;
							this.OnPropertyChanged("Pain001BLevelId");
							break;
						case "Pain001FileId":
							if (value == null || value is System.Guid)
								this.Pain001FileId = (System.Guid?)value;
							this.OnPropertyChanged("Pain001FileId");
							break;
						case "BtchBookg":
							if (value == null || value is System.Boolean)
								this.BtchBookg = (System.Boolean?)value;
							this.OnPropertyChanged("BtchBookg");
							break;
						case "ReqdExctnDt":
							if (value == null || value is System.DateTime)
								this.ReqdExctnDt = (System.DateTime?)value;
							this.OnPropertyChanged("ReqdExctnDt");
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
				// An unknown name throws with the name included in the message.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// One esStrings instance per entity, created lazily and reused.
		/// </summary>
		public esPain001BLevel.esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esPain001BLevel.esStrings(this);
			}

			return esstrings;
		}
	
		#endregion

		#region Query Logic
		/// <summary>
		/// The entity, collection and query all take metadata from the same static
		/// Pain001BLevelMetadata.Meta().
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return Pain001BLevelMetadata.Meta();
			}
		}
		
		[IgnoreDataMember]
		private Pain001BLevelQuery query;

		public Pain001BLevelQuery Query
		{
			get
			{
				// Created and initialized on first use, then reused until Load supplies a
				// different query.
				if (this.query == null)
				{
					this.query = new Pain001BLevelQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(Pain001BLevelQuery query)
		{
			// Replaces any earlier query. InitQuery runs before loading so that the query's load
			// delegate points at this entity's OnQueryLoaded.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(Pain001BLevelQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// A connection already set on the query is kept; only a query without one takes the
			// entity's connection.
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
		#endregion
		
		#region StringPropertyNames 
		
		/// <summary>
		/// Text view over the entity's typed properties: getters format values with
		/// Convert.ToString and setters parse text back. SetProperty uses it for string or null
		/// input.
		/// </summary>
		public sealed class esStrings
		{
			private esPain001BLevel entity;
			public esStrings(esPain001BLevel entity)
			{
				this.entity = entity;
			}
			
			public System.String Pain001BLevelId
			{
				get
				{
					System.Guid? data = entity.Pain001BLevelId;
					// Convert.ToString of an unset Guid? gives an empty string, unlike the
					// string-column getters, which return null.
					return Convert.ToString(data);
				}
				
				set
				{
					// new Guid throws on malformed text; null or empty text clears the key.
					if (value == null || value.Length == 0) entity.Pain001BLevelId = null;
					else entity.Pain001BLevelId = new System.Guid(value);
				}
			}
				
			public System.String Pain001FileId
			{
				get
				{
					System.Guid? data = entity.Pain001FileId;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the key; other text is parsed, and a change also
					// clears the cached Pain001File through the property setter.
					if (value == null || value.Length == 0) entity.Pain001FileId = null;
					else entity.Pain001FileId = new System.Guid(value);
				}
			}
				
			public System.String PmtInfId
			{
				get
				{
					System.String data = entity.PmtInfId;
					return data == null ? (System.String)null : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToString returns null for a null string, so null text clears the
					// column.
					entity.PmtInfId = Convert.ToString(value);
				}
			}
				
			public System.String PmtMtd
			{
				get
				{
					System.String data = entity.PmtMtd;
					return data == null ? (System.String)null : Convert.ToString(data);
				}
				
				set
				{
					entity.PmtMtd = Convert.ToString(value);
				}
			}
				
			public System.String BtchBookg
			{
				get
				{
					System.Boolean? data = entity.BtchBookg;
					// Yields "True", "False", or an empty string when unset.
					return Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToBoolean accepts only "True" or "False" in any case; null or
					// empty text clears the flag.
					if (value == null || value.Length == 0) entity.BtchBookg = null;
					else entity.BtchBookg = Convert.ToBoolean(value);
				}
			}
				
			public System.String InstrPrty
			{
				get
				{
					System.String data = entity.InstrPrty;
					return data == null ? (System.String)null : Convert.ToString(data);
				}
				
				set
				{
					entity.InstrPrty = Convert.ToString(value);
				}
			}
				
			public System.String ReqdExctnDt
			{
				get
				{
					System.DateTime? data = entity.ReqdExctnDt;
					// Formatted with the current culture, matching the culture-dependent parse in
					// the setter.
					return Convert.ToString(data);
				}
				
				set
				{
					// Parsed with the current culture, so the same text can yield different dates
					// on machines with different settings; null or empty text clears the date.
					if (value == null || value.Length == 0) entity.ReqdExctnDt = null;
					else entity.ReqdExctnDt = Convert.ToDateTime(value);
				}
			}
				
			public System.String DebitAccount
			{
				get
				{
					System.String data = entity.DebitAccount;
					return data == null ? (System.String)null : Convert.ToString(data);
				}
				
				set
				{
					entity.DebitAccount = Convert.ToString(value);
				}
			}
				
			public System.String DebitBc
			{
				get
				{
					System.String data = entity.DebitBc;
					return data == null ? (System.String)null : Convert.ToString(data);
				}
				
				set
				{
					entity.DebitBc = Convert.ToString(value);
				}
			}
		}
		#endregion
	}
}
