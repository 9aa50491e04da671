/*
 * Base entity for one InfoUrl row. Typed properties read and write columns through the
 * EntitySpaces base class and raise change notifications, and an esStrings view converts each
 * column to and from text. Loading by key runs either a dynamic query on InfoUrlId or the
 * load-by-key stored procedure, chosen by the access type. Queries are created lazily or passed
 * in, and InitQuery binds each to this entity's load callback and connection before it runs.
 * SetProperty routes a name and value to the text view, a typed setter or a plain column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Encapsulates the 'InfoUrl' table
	/// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public abstract class esInfoUrl : esEntity
	{
		public esInfoUrl()
		{
		}

		#region Custom string Property
		/// <summary>
		/// Built on the first str() call and not serialized, so a deserialized entity rebuilds it
		/// on demand.
		/// </summary>
		[NonSerialized]
		esStrings esstrings;

		public esStrings str()
		{
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}			
			return esstrings;
		}
		#endregion
		
		#region Custom IMetadata Interface
		/// <summary>
		/// Column, type and provider data all come from the shared InfoUrlMetadata instance.
		/// </summary>
		protected override IMetadata Meta
		{
			get{ return InfoUrlMetadata.Meta(); }
		}	
		#endregion
		
		#region Query Logic		
		[System.Runtime.Serialization.IgnoreDataMember]
		private InfoUrlQuery query;		
		#endregion
		
		#region Dynamic Query			
		/// <summary>
		/// Created and hooked on first access; later reads return the same query, so conditions
		/// added to it accumulate.
		/// </summary>
		public InfoUrlQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new InfoUrlQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}

		/// <summary>
		/// Replaces any stored query with the given one and hooks it, so the Query property used to
		/// load now returns it.
		/// </summary>
		public bool Load(InfoUrlQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();		
		}	
			
		/// <summary>
		/// The load callback makes results fill this entity; a connection already set on the query
		/// is kept, otherwise the entity's own is used.
		/// </summary>
		protected void InitQuery(InfoUrlQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			    query.es2.Connection = ((IEntity)this).Connection;
		}	
		#endregion
		
		#region LoadBy Primary Key(s)
		
		/// <summary>
		/// Dynamic SQL builds a where clause on the key; any other access type uses the stored
		/// procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid infoUrlId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(infoUrlId);
			else
				return LoadByPrimaryKeyStoredProcedure(infoUrlId);
		}
		
		/// <summary>
		/// Same choice, with the caller naming the access type instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid infoUrlId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(infoUrlId);
			else
				return LoadByPrimaryKeyStoredProcedure(infoUrlId);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid infoUrlId)
		{
			InfoUrlQuery query = new InfoUrlQuery();
			// The comparison on the query item becomes the where condition; Load then hooks this
			// query and runs it.
			query.Where(query.InfoUrlId == infoUrlId);
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid infoUrlId)
		{
			esParameters parms = new esParameters();
			// Passes the key under the name InfoUrlId to the entity's load-by-key procedure.
			parms.Add("InfoUrlId",infoUrlId);

			return base.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
				
		#region Properties

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.Guid? InfoUrlId
		{
			get
			{
				return base.GetSystemGuid("InfoUrlId");
			}
			
			set
			{
				// OnPropertyChanged fires only when the base setter returns true; every property
				// below follows the same pattern.
				if(base.SetSystemGuid("InfoUrlId", value))
				{
				
					OnPropertyChanged("InfoUrlId");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String Key
		{
			get
			{
				return base.GetSystemString("Key");
			}
			
			set
			{
				if(base.SetSystemString("Key", value))
				{
				
					OnPropertyChanged("Key");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString("Description");
			}
			
			set
			{
				if(base.SetSystemString("Description", value))
				{
				
					OnPropertyChanged("Description");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String UrlDe
		{
			get
			{
				return base.GetSystemString("UrlDe");
			}
			
			set
			{
				if(base.SetSystemString("UrlDe", value))
				{
				
					OnPropertyChanged("UrlDe");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String UrlFr
		{
			get
			{
				return base.GetSystemString("UrlFr");
			}
			
			set
			{
				if(base.SetSystemString("UrlFr", value))
				{
				
					OnPropertyChanged("UrlFr");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String UrlIt
		{
			get
			{
				return base.GetSystemString("UrlIt");
			}
			
			set
			{
				if(base.SetSystemString("UrlIt", value))
				{
				
					OnPropertyChanged("UrlIt");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String UrlEn
		{
			get
			{
				return base.GetSystemString("UrlEn");
			}
			
			set
			{
				if(base.SetSystemString("UrlEn", value))
				{
				
					OnPropertyChanged("UrlEn");
				}

			}
		}
		
		#endregion

        
        #region String Properties
        
		/// <summary>
		/// Applies keys in dictionary order; a name that throws stops the loop, leaving earlier
		/// properties already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Known property names are handled here; other names fall back to a column of that
			// name, and anything else throws.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null or string values go through the string converters, so "InfoUrlId" must then
				// be null, empty or text a Guid can parse.
				if (value == null || value is string)
				{
					switch (name)
					{						
						case "InfoUrlId": this.str().InfoUrlId = (string)value; break;							
						case "Key": this.str().Key = (string)value; break;							
						case "Description": this.str().Description = (string)value; break;							
						case "UrlDe": this.str().UrlDe = (string)value; break;							
						case "UrlFr": this.str().UrlFr = (string)value; break;							
						case "UrlIt": this.str().UrlIt = (string)value; break;							
						case "UrlEn": this.str().UrlEn = (string)value; break;							
					}
				}
				else
				{
					// Only InfoUrlId takes a typed value: a non-Guid value leaves the id as it was
					// yet still raises the change event, and non-string values for text columns
					// reach default and are dropped.
					switch (name)
					{
						case "InfoUrlId":
							if (value == null || value is System.Guid)
								this.InfoUrlId = (System.Guid?)value;
							OnPropertyChanged("InfoUrlId");
							break;
						default:
							break;
					}
				}
			}
			else if (base.ContainsColumn(name))
			{
				// Sets a column the entity holds that has no matching property.
				base.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}	
		#endregion
		
		#region String Property Setters

		/// <summary>
		/// Text view of the entity's columns; reads and writes go straight to the owning entity's
		/// typed properties.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esInfoUrl entity)
			{
				this.entity = entity;
			}
			
			public System.String InfoUrlId
			{
				get
				{
					// Convert.ToString on a null Guid? returns an empty string, so a missing id
					// reads as "" rather than null.
					System.Guid? data = entity.InfoUrlId;
					return Convert.ToString(data);
				}
				
				set
				{
					// A null or empty string clears the id; a malformed string throws
					// FormatException, so a bad id fails here.
					if (String.IsNullOrEmpty(value))
						entity.InfoUrlId = null;
					else
						entity.InfoUrlId = new System.Guid(value);
				}
			}
			
			public System.String Key
			{
				get
				{
					System.String data = entity.Key;
					// Key and UrlDe read as null when unset, while Description, UrlFr, UrlIt and
					// UrlEn read as an empty string.
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					// Strings pass through unchanged and null clears the column; the other text
					// setters behave alike.
					entity.Key = value == null ? null : Convert.ToString(value);;
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Description = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String UrlDe
			{
				get
				{
					System.String data = entity.UrlDe;
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					entity.UrlDe = value == null ? null : Convert.ToString(value);;
				}
			}
			
			public System.String UrlFr
			{
				get
				{
					System.String data = entity.UrlFr;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.UrlFr = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String UrlIt
			{
				get
				{
					System.String data = entity.UrlIt;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.UrlIt = value == null ? null : Convert.ToString(value);
				}
			}
			
			public System.String UrlEn
			{
				get
				{
					System.String data = entity.UrlEn;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.UrlEn = value == null ? null : Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// Set once by the constructor; each property reads and writes this entity.
			/// </summary>
			private esInfoUrl entity;
		}
		#endregion
	}
}
