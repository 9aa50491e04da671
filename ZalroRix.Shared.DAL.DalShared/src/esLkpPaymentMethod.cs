/*
 * Base entity for one LkpPaymentMethod row. Typed properties get and set columns through the
 * EntitySpaces base class and notify listeners on change, while esStrings parses and formats each
 * column as text. LoadByPrimaryKey runs either a dynamic query on IdPaymentMethod or the
 * load-by-key stored procedure, chosen by the access type. Every query goes through InitQuery to
 * receive this entity's load callback and connection. SetProperty sends text through the string
 * view and typed values to the matching property, or to a plain column.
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
	/// Encapsulates the 'LkpPaymentMethod' table
	/// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContract]
	[System.ComponentModel.DataObject]
	public abstract class esLkpPaymentMethod : esEntity
	{
		#region Custom string Property
		/// <summary>
		/// Built on the first str() call and not serialized, so a deserialized entity rebuilds it
		/// when needed.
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
		protected override IMetadata Meta
		{
			get{ return LkpPaymentMethodMetadata.Meta(); }
		}	
		#endregion
		
		#region Query Logic		
		[System.Runtime.Serialization.IgnoreDataMember]
		private LkpPaymentMethodQuery query;		
		#endregion
		
		#region Dynamic Query			
		/// <summary>
		/// Created and hooked on first access; conditions added to it accumulate across reads.
		/// </summary>
		public LkpPaymentMethodQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new LkpPaymentMethodQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}

		/// <summary>
		/// Stores and hooks the given query, so the Query property used to load returns it.
		/// </summary>
		public bool Load(LkpPaymentMethodQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();		
		}	
			
		/// <summary>
		/// A connection already on the query wins; otherwise the entity's connection is used.
		/// </summary>
		protected void InitQuery(LkpPaymentMethodQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			    query.es2.Connection = ((IEntity)this).Connection;
		}	
		#endregion
		
		#region LoadBy Primary Key(s)
		
		/// <summary>
		/// Dynamic SQL builds a where clause on the key; any other access type calls the stored
		/// procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 idPaymentMethod)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(idPaymentMethod);
			else
				return LoadByPrimaryKeyStoredProcedure(idPaymentMethod);
		}
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 idPaymentMethod)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(idPaymentMethod);
			else
				return LoadByPrimaryKeyStoredProcedure(idPaymentMethod);
		}

		private bool LoadByPrimaryKeyDynamic(System.Int32 idPaymentMethod)
		{
			LkpPaymentMethodQuery query = new LkpPaymentMethodQuery();
			// The comparison becomes the where condition; Load hooks and runs the query.
			query.Where(query.IdPaymentMethod == idPaymentMethod);
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 idPaymentMethod)
		{
			esParameters parms = new esParameters();
			// Passes the key under the name IdPaymentMethod to the entity's load-by-key procedure.
			parms.Add("IdPaymentMethod",idPaymentMethod);

			return base.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
				
		#region Properties

		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.Int32? IdPaymentMethod
		{
			get
			{
				return base.GetSystemInt32("IdPaymentMethod");
			}
			
			set
			{
				// The change event fires only when the base setter returns true; each property
				// below does the same.
				if(base.SetSystemInt32("IdPaymentMethod", value))
				{
				
					OnPropertyChanged("IdPaymentMethod");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.String Code
		{
			get
			{
				return base.GetSystemString("Code");
			}
			
			set
			{
				if(base.SetSystemString("Code", value))
				{
				
					OnPropertyChanged("Code");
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
		public virtual System.Decimal? Percentage
		{
			get
			{
				return base.GetSystemDecimal("Percentage");
			}
			
			set
			{
				if(base.SetSystemDecimal("Percentage", value))
				{
				
					OnPropertyChanged("Percentage");
				}

			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]		
		public virtual System.Boolean? IsDownloadMinUsages
		{
			get
			{
				return base.GetSystemBoolean("IsDownloadMinUsages");
			}
			
			set
			{
				if(base.SetSystemBoolean("IsDownloadMinUsages", value))
				{
				
					OnPropertyChanged("IsDownloadMinUsages");
				}

			}
		}
		
		#endregion

        
        #region String Properties
        
		/// <summary>
		/// Keys are applied in dictionary order; a failing name stops the loop with earlier values
		/// already set.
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
			// Known property names are handled here; other names fall back to a plain column, and
			// anything else throws.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Text goes through the str() converters, so "12" for IdPaymentMethod becomes 12
				// and an empty string throws FormatException.
				if (value == null || value is string)
				{
					switch (name)
					{						
						case "IdPaymentMethod": this.str().IdPaymentMethod = (string)value; break;							
						case "Code": this.str().Code = (string)value; break;							
						case "Description": this.str().Description = (string)value; break;							
						case "Percentage": this.str().Percentage = (string)value; break;							
						case "IsDownloadMinUsages": this.str().IsDownloadMinUsages = (string)value; break;							
					}
				}
				else
				{
					// IdPaymentMethod and Percentage are assigned only when the value has exactly
					// their type, yet the change event is raised either way; a long for the id,
					// for example, is ignored.
					switch (name)
					{
						case "IdPaymentMethod":
							if (value == null || value is System.Int32)
								this.IdPaymentMethod = (System.Int32?)value;
							OnPropertyChanged("IdPaymentMethod");
							break;
						case "Percentage":
							if (value == null || value is System.Decimal)
								this.Percentage = (System.Decimal?)value;
							OnPropertyChanged("Percentage");
							break;
						case "IsDownloadMinUsages":							
							// Assigns and notifies only on a change; the cast needs a boolean
							// value and throws InvalidCastException for any other type.
							if (this.IsDownloadMinUsages != (System.Boolean?)value)
							{
								this.IsDownloadMinUsages = (System.Boolean?)value;
								OnPropertyChanged("IsDownloadMinUsages");
							}
							break;
						default:
							break;
					}
				}
			}
			else if (base.ContainsColumn(name))
			{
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
		/// Text view over the entity's columns; each property converts between string and the
		/// entity's typed property.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esLkpPaymentMethod entity)
			{
				this.entity = entity;
			}
			
			public System.String IdPaymentMethod
			{
				get
				{
					System.Int32? data = entity.IdPaymentMethod;
					// A null id reads as null; 5 reads as "5".
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToInt32 parses the text, so "12" gives 12 and non-numeric text
					// throws FormatException.
					entity.IdPaymentMethod = value == null ? null : Convert.ToInt32(value);;
				}
			}
			
			public System.String Code
			{
				get
				{
					System.String data = entity.Code;
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					entity.Code = value == null ? null : Convert.ToString(value);;
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					entity.Description = value == null ? null : Convert.ToString(value);;
				}
			}
			
			public System.String Percentage
			{
				get
				{
					System.Decimal? data = entity.Percentage;
					// The decimal is formatted with the current culture.
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					// Parsing uses the current culture, so whether "0.25" or "0,25" reads as a
					// quarter depends on its decimal separator.
					entity.Percentage = value == null ? null : Convert.ToDecimal(value);;
				}
			}
			
			public System.String IsDownloadMinUsages
			{
				get
				{
					System.Boolean? data = entity.IsDownloadMinUsages;
					// A null flag reads as null, like the other columns.
					return data == null ? null : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToBoolean accepts "True" or "False" in any letter case and throws
					// FormatException for other text.
					entity.IsDownloadMinUsages = value == null ? null : Convert.ToBoolean(value);
				}
			}
			

			/// <summary>
			/// Set once by the constructor; each property reads and writes this entity.
			/// </summary>
			private esLkpPaymentMethod entity;
		}
		#endregion
	}
}
