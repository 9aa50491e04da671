/*
 * Holds one PlzOrt row: a nullable integer key and three text columns, Plz, Ort and Kanton, kept
 * in the EntitySpaces base entity and described by PlzOrtMetadata. Loading by key picks dynamic
 * SQL or a stored procedure. The dynamic path and the Load overload share one cached PlzOrtQuery,
 * which InitQuery wires to this entity's load callback and connection. SetProperty routes values
 * by name to the typed properties, sending strings through the esStrings text view, or to extra
 * columns. The typed setters raise OnPropertyChanged when the base setter returns true.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DataContract]
	public abstract class esPlzOrt : esEntity
	{
		/// <summary>
		/// Created lazily by str(); it is not serialized, so it is rebuilt after deserialization.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Cached query shared by Query and Load; it is left out of data contract serialization.
		/// </summary>
		[IgnoreDataMember]
		private PlzOrtQuery query;

		public esPlzOrt()
		{
		}

		#region Load Methods
		/// <summary>
		/// Chooses the path from the connection's SqlAccessType: DynamicSQL builds a query, and any
		/// other value calls the stored procedure named in the metadata.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int plzOrtID) 
		{
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plzOrtID);
			else
				return LoadByPrimaryKeyStoredProcedure(plzOrtID);
		}

		/// <summary>
		/// Same choice, but the caller supplies the access type instead of taking it from the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, int plzOrtID) 
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(plzOrtID);
			else
				return LoadByPrimaryKeyStoredProcedure(plzOrtID);		
		}

		private bool LoadByPrimaryKeyDynamic(int plzOrtID)
		{
			PlzOrtQuery query = new PlzOrtQuery();
			query.Where(query.PlzOrtID == plzOrtID);
			// Load stores this new query in the query field, replacing any cached one.
			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(int plzOrtID)
		{
			esParameters parms = new esParameters();
			parms.Add("PlzOrtID",plzOrtID);
			// The parameter is named PlzOrtID, and the procedure name comes from
			// es.spLoadByPrimaryKey in the provider metadata.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		


		#region Properties


		[DataMember(EmitDefaultValue=false)]
		public virtual System.Int32? PlzOrtID
		{
			get
			{
				return base.GetSystemInt32("PlzOrtID");
			}
			
			set
			{
				// OnPropertyChanged is raised only when SetSystemInt32 returns true, as in the
				// other typed setters.
				if(base.SetSystemInt32("PlzOrtID", value))
				{
					OnPropertyChanged("PlzOrtID");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Plz
		{
			get
			{
				return base.GetSystemString("Plz");
			}
			
			set
			{
				if(base.SetSystemString("Plz", value))
				{
					OnPropertyChanged("Plz");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Ort
		{
			get
			{
				return base.GetSystemString("Ort");
			}
			
			set
			{
				if(base.SetSystemString("Ort", value))
				{
					OnPropertyChanged("Ort");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue=false)]
		public virtual System.String Kanton
		{
			get
			{
				return base.GetSystemString("Kanton");
			}
			
			set
			{
				if(base.SetSystemString("Kanton", value))
				{
					OnPropertyChanged("Kanton");
				}
			}
		}		
		
		#endregion
		
		#region Housekeeping methods
		/// <summary>
		/// Each key goes through SetProperty, so an unknown name throws and stops the loop, leaving
		/// the earlier values already set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values go through the esStrings setters, which convert text; for
				// example "8001" for PlzOrtID becomes 8001, and null clears it.
				if(value == null || value is System.String)
				{
					switch(name)
					{
						case "PlzOrtID": this.str().PlzOrtID = (string)value; break;
						case "Plz": this.str().Plz = (string)value; break;
						case "Ort": this.str().Ort = (string)value; break;
						case "Kanton": this.str().Kanton = (string)value; break;
					}
				}
				else
				{
					// Of the non-string values, only an Int32 for PlzOrtID is assigned; the other
					// names have no case here, so their value is not stored.
					switch(name)
					{
						case "PlzOrtID":
							if(value == null || value is System.Int32)
								this.PlzOrtID = (System.Int32?)value;
							OnPropertyChanged("PlzOrtID");
							break;
					}
				}
			}
			else if(this.ContainsColumn(name))
			{
				// A name outside the metadata that the entity still holds as a column is written
				// through SetColumn.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Created on the first call and reused afterwards.
		/// </summary>
		public esStrings str()
		{
			if(this.esstrings == null)
			{
				this.esstrings = new esStrings(this);
			}
			return this.esstrings;
		}

		/// <summary>
		/// PlzOrt metadata singleton, which SetProperty uses to recognize property names.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return PlzOrtMetadata.Meta();
			}
		}
		#endregion

		#region String Properties
		/// <summary>
		/// Text view of the entity's columns, which SetProperty uses for null and string values.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPlzOrt entity)
			{
				this.entity = entity;
			}

			public System.String PlzOrtID
			{
				get
				{
					// A null key gives an empty string, because Convert.ToString of a null object
					// returns String.Empty.
					return Convert.ToString(this.entity.PlzOrtID);
				}
				// Convert.ToInt32 throws FormatException for non-numeric text and
				// OverflowException for a value outside the Int32 range.
				set
				{
					// Null or empty text clears the key.
					this.entity.PlzOrtID = string.IsNullOrEmpty(value) ? (System.Int32?)null : Convert.ToInt32(value);
				}
			}

			public System.String Plz
			{
				get
				{
					// Unlike Kanton, a null Plz stays null here, since Convert.ToString of a null
					// string returns null.
					return Convert.ToString(this.entity.Plz);
				}
				set
				{
					this.entity.Plz = Convert.ToString(value);
				}
			}

			public System.String Ort
			{
				get
				{
					return Convert.ToString(this.entity.Ort);
				}
				set
				{
					this.entity.Ort = Convert.ToString(value);
				}
			}

			public System.String Kanton
			{
				get
				{
					// Null is turned into an empty string, so this view does not return null for
					// Kanton.
					System.String data = this.entity.Kanton;
					if(data == null)
						return String.Empty;
					else
						return Convert.ToString(data);
				}
				set
				{
					if(value == null)
						this.entity.Kanton = null;
					else
						this.entity.Kanton = Convert.ToString(value);
				}
			}

			private esPlzOrt entity;
		}
		#endregion
		
		#region Fluent Query API
		/// <summary>
		/// Created on first access and wired by InitQuery; Load can replace it.
		/// </summary>
		public PlzOrtQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new PlzOrtQuery();
				   
					InitQuery(query);
				}   
				   
				return query;
			}
		}
	
		/// <summary>
		/// The given query is stored and initialized first, so this.Query returns it instead of
		/// creating a new one.
		/// </summary>
		public bool Load(PlzOrtQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			
			return this.Query.Load();
		}

		protected void InitQuery(PlzOrtQuery query)
		{
			// Load results are handed back to this entity through OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; otherwise the query takes the
			// entity's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
	}
	
}
