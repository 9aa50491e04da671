/*
 * Base entity for one EzagLand row: typed properties read and write column values through esEntity
 * and raise change notifications, a string view converts each column to and from text, and a
 * lazily built query loads the row. LoadByPrimaryKey picks dynamic SQL or the stored procedure
 * named in the metadata, depending on the connection's access type or the caller's choice.
 * SetProperty routes named values through the string view when they are strings or null, and falls
 * back to extra columns for unknown names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Data;
using ZalroRix.Shared.DAL.DalShared;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
	///<summary>
	/// Encapsulates the 'EzagLand' table for the main database
	///</summary>
	/// <remarks>
	/// <seealso cref="esEzagLand" />
	///</remarks>
	[Serializable]
	[DataContract]
	public abstract class esEzagLand : esEntity
	{
		public esEzagLand()
		{
		}

		/// <summary>
		/// Uses the access type of the entity's connection; the overload below lets the caller
		/// choose one instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int ezagLandId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(ezagLandId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(ezagLandId);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, int ezagLandId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(ezagLandId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(ezagLandId);
		}

		/// <summary>
		/// Builds a one-condition query on the key and loads it through Load, which hooks the query
		/// to this entity first.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(int ezagLandId)
		{
			EzagLandQuery query = new EzagLandQuery();
			query.Where(query.EzagLandId == ezagLandId);
			
			return this.Load(query);
		}

		/// <summary>
		/// Passes the key as the parameter EzagLandId to the load-by-key procedure named in the
		/// provider metadata.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(int ezagLandId)
		{
			esParameters parms = new esParameters();
			parms.Add("EzagLandId", ezagLandId);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Data Properties

		/// <summary>
		/// Maps to EzagLand.EzagLandId
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? EzagLandId
		{
			get
			{
				return base.GetSystemInt32(EzagLandMetadata.ColumnNames.EzagLandId);
			}			

			set
			{
				// OnPropertyChanged fires only when the base setter returns true.
				if(base.SetSystemInt32(EzagLandMetadata.ColumnNames.EzagLandId, value))
					this.OnPropertyChanged("EzagLandId");
			}
		}

		/// <summary>
		/// Maps to EzagLand.Kennzeichen
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Kennzeichen
		{
			get
			{
				return base.GetSystemString(EzagLandMetadata.ColumnNames.Kennzeichen);
			}			

			set
			{
				if(base.SetSystemString(EzagLandMetadata.ColumnNames.Kennzeichen, value))
					this.OnPropertyChanged("Kennzeichen");
			}
		}

		/// <summary>
		/// Maps to EzagLand.LandG
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String LandG
		{
			get
			{
				return base.GetSystemString(EzagLandMetadata.ColumnNames.LandG);
			}			

			set
			{
				if(base.SetSystemString(EzagLandMetadata.ColumnNames.LandG, value))
					this.OnPropertyChanged("LandG");
			}
		}

		/// <summary>
		/// Maps to EzagLand.LandF
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String LandF
		{
			get
			{
				return base.GetSystemString(EzagLandMetadata.ColumnNames.LandF);
			}			

			set
			{
				if(base.SetSystemString(EzagLandMetadata.ColumnNames.LandF, value))
					this.OnPropertyChanged("LandF");
			}
		}

		/// <summary>
		/// Maps to EzagLand.LandI
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String LandI
		{
			get
			{
				return base.GetSystemString(EzagLandMetadata.ColumnNames.LandI);
			}			

			set
			{
				if(base.SetSystemString(EzagLandMetadata.ColumnNames.LandI, value))
					this.OnPropertyChanged("LandI");
			}
		}

		/// <summary>
		/// Maps to EzagLand.LandE
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String LandE
		{
			get
			{
				return base.GetSystemString(EzagLandMetadata.ColumnNames.LandE);
			}			

			set
			{
				if(base.SetSystemString(EzagLandMetadata.ColumnNames.LandE, value))
					this.OnPropertyChanged("LandE");
			}
		}


		#endregion	

		#region String Properties

		public override void SetProperties(IDictionary values)
		{
			// Applies each entry in the dictionary's key order through SetProperty; a non-string
			// key throws InvalidCastException in the foreach.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// Known property names go through the typed or string paths below; other names go to
			// extra columns, and a name found in neither throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null or string values use the esStrings converters. Example: "42" for EzagLandId
				// becomes 42, while "abc" throws FormatException from Convert.ToInt32.
				if (value == null || value is string)
				{
					switch (name)
					{
						// A null or empty value here clears the key.
						case "EzagLandId": this.str().EzagLandId = (string)value; break;

						case "Kennzeichen": this.str().Kennzeichen = (string)value; break;

						case "LandG": this.str().LandG = (string)value; break;

						case "LandF": this.str().LandF = (string)value; break;

						case "LandI": this.str().LandI = (string)value; break;

						case "LandE": this.str().LandE = (string)value; break;
					}
				}
				else
				{
					// Non-string values are handled only for EzagLandId and only as Int32; any
					// other type or property matches no case, though for EzagLandId
					// OnPropertyChanged still fires.
					switch (name)
					{
						case "EzagLandId":
							if (value == null || value is System.Int32)
								this.EzagLandId = (System.Int32?)value;
							this.OnPropertyChanged("EzagLandId");
							break;
					}
				}
			}
			else
			{
				// If a composite property is being set, the individual
				// subproperty's will call this method to set the real
				// value.
				if (this.ContainsColumn(name))
				{
					this.SetColumn(name, value);
				}
				else
				{
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
		}
		
		[NonSerialized]
		private esStrings _esstrings = null;
		/// <summary>
		/// Created on the first call and not serialized, so it is rebuilt after deserialization.
		/// </summary>
		public esStrings str()
		{
			if (this._esstrings == null)
			{
				this._esstrings = new esStrings(this);
			}
			return this._esstrings;
		}

		public sealed class esStrings
		{
			public esStrings(esEzagLand entity)
			{
				this.entity = entity;
			}

			/// <summary>
			/// The getter maps a null key to an empty string; the setter parses text with
			/// Convert.ToInt32, so "007" gives 7.
			/// </summary>
			public System.String EzagLandId
			{
				get
				{
					System.Int32? data = entity.EzagLandId;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
					{
						entity.EzagLandId = null;
					}
					else
					{
						entity.EzagLandId = Convert.ToInt32(value);
					}
				}
			}
				
			/// <summary>
			/// Convert.ToString(string) returns its argument unchanged, so a null Kennzeichen reads
			/// back as null here, unlike LandF, LandI and LandE, which read null as an empty
			/// string.
			/// </summary>
			public System.String Kennzeichen
			{
				get
				{
					return Convert.ToString(entity.Kennzeichen);
				}
				set
				{
					entity.Kennzeichen = Convert.ToString(value);
				}
			}
				
			public System.String LandG
			{
				get
				{
					return Convert.ToString(entity.LandG);
				}
				set
				{
					entity.LandG = Convert.ToString(value);
				}
			}
				
			public System.String LandF
			{
				get
				{
					System.String data = entity.LandF;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				set
				{
					// A null string clears the column; an empty string is stored as empty, not
					// null.
					if(value == null)
					{
						entity.LandF = null;
					}
					else
					{
						entity.LandF = Convert.ToString(value);
					}
				}
			}
				
			public System.String LandI
			{
				get
				{
					System.String data = entity.LandI;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				set
				{
					if(value == null)
					{
						entity.LandI = null;
					}
					else
					{
						entity.LandI = Convert.ToString(value);
					}
				}
			}
				
			public System.String LandE
			{
				get
				{
					System.String data = entity.LandE;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				set
				{
					if(value == null)
					{
						entity.LandE = null;
					}
					else
					{
						entity.LandE = Convert.ToString(value);
					}
				}
			}
			

			private esEzagLand entity;
		}
		#endregion
				
		#region Query Logic
		protected override IMetadata Meta
		{
			get
			{
				return EzagLandMetadata.Meta();
			}
		}

		/// <summary>
		/// Built on first read and hooked to this entity; Load(query) replaces it with the caller's
		/// query.
		/// </summary>
		public EzagLandQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EzagLandQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}

		public bool Load(EzagLandQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// Sends query results to this entity's OnQueryLoaded and uses the entity's connection only
		/// when the query has none.
		/// </summary>
		protected void InitQuery(EzagLandQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
		/// <summary>
		/// Excluded from data-contract serialization, so a deserialized entity builds a fresh query
		/// on first use.
		/// </summary>
		[IgnoreDataMember]
		private EzagLandQuery query;		
	}
}
