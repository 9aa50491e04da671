/*
 * Abstract entity for currency rows with the columns CurrencyID, IsoCode, Name, Rate and
 * LastUpdate, each read and written through EntitySpaces typed accessors keyed by CurrencyMetadata
 * column names. A row loads by key either with a dynamic CurrencyQuery or with the stored
 * procedure named in the metadata. The connection's access type or the caller's argument picks
 * which. SetProperty and the nested esStrings class let callers set columns from strings or
 * loosely typed values, converting them to the column types.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[DataContractAttribute]
	abstract public class esCurrency : EntitySpaces.Core.esEntity
	{
		public esCurrency()
		{

		}	
	
		/// <summary>
		/// Any access type other than DynamicSQL uses the stored procedure, and the method returns
		/// whatever Load returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 currencyID)
		{
			if(es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(currencyID);
			else
				return LoadByPrimaryKeyStoredProcedure(currencyID);
		}

		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Int32 currencyID)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(currencyID);
			else
				return LoadByPrimaryKeyStoredProcedure(currencyID);
		}

		private bool LoadByPrimaryKeyDynamic(System.Int32 currencyID)
		{
			CurrencyQuery query = new CurrencyQuery();
			query.Where(query.CurrencyID == currencyID);
			return Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 currencyID)
		{
			esParameters parms = new esParameters();
			// The parameter name "CurrencyID" must match the procedure named by
			// es.spLoadByPrimaryKey.
			parms.Add("CurrencyID",currencyID);
			return Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}

		#region Properties	
		
		#region CurrencyID
		[DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Int32? CurrencyID 
		{
			get
			{
				return base.GetSystemInt32(CurrencyMetadata.ColumnNames.CurrencyID);
			}
			
			// OnPropertyChanged is raised only when SetSystemInt32 returns true. The other
			// properties follow the same rule with their own typed setter.
			set
			{
				if(base.SetSystemInt32(CurrencyMetadata.ColumnNames.CurrencyID, value))
				{
					OnPropertyChanged( "CurrencyID" );
				}
			}
		}		
		#endregion		

		#region IsoCode
		[DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String IsoCode 
		{
			get
			{
				return base.GetSystemString(CurrencyMetadata.ColumnNames.IsoCode);
			}
			
			set
			{
				if(base.SetSystemString(CurrencyMetadata.ColumnNames.IsoCode, value))
				{
					OnPropertyChanged( "IsoCode" );
				}
			}
		}		
		#endregion		

		#region Name
		[DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.String Name 
		{
			get
			{
				return base.GetSystemString(CurrencyMetadata.ColumnNames.Name);
			}
			
			set
			{
				if(base.SetSystemString(CurrencyMetadata.ColumnNames.Name, value))
				{
					OnPropertyChanged( "Name" );
				}
			}
		}		
		#endregion		

		#region Rate
		[DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.Decimal? Rate 
		{
			get
			{
				return base.GetSystemDecimal(CurrencyMetadata.ColumnNames.Rate);
			}
			
			set
			{
				if(base.SetSystemDecimal(CurrencyMetadata.ColumnNames.Rate, value))
				{
					OnPropertyChanged( "Rate" );
				}
			}
		}		
		#endregion		

		#region LastUpdate
		[DataMemberAttribute(EmitDefaultValue=false)]
		virtual public System.DateTime? LastUpdate 
		{
			get
			{
				return base.GetSystemDateTime(CurrencyMetadata.ColumnNames.LastUpdate);
			}
			
			set
			{
				if(base.SetSystemDateTime(CurrencyMetadata.ColumnNames.LastUpdate, value))
				{
					OnPropertyChanged( "LastUpdate" );
				}
			}
		}		
		#endregion		
			
		#endregion
		
		#region String Properties
		
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// A name is checked first against the metadata's property names, then against extra
		/// columns through ContainsColumn and SetColumn; anything else throws. IsoCode and Name
		/// have no typed case, so a non-string value for them is dropped without error.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// A null value takes this string path. For CurrencyID, null or an empty string
				// clears the value.
				if (value == null || value is string)
				{
					switch (name)
					{ 
						case "CurrencyID": this.str().CurrencyID = (string)value; break;							
						case "IsoCode": this.str().IsoCode = (string)value; break;							
						case "Name": this.str().Name = (string)value; break;							
						case "Rate": this.str().Rate = (string)value; break;							
						case "LastUpdate": this.str().LastUpdate = (string)value; break;							
						default: break;
					}
				}
                else
                {
					// Only an exact Int32, Decimal or DateTime is assigned. For example, a double
					// 1.5 passed for Rate is not converted, and Rate keeps its value.
					switch (name)
					{
						case "CurrencyID":
						
							if (value == null || value is System.Int32)
								this.CurrencyID = (System.Int32?)value;
							OnPropertyChanged("CurrencyID");
							break;						
						case "Rate":
						
							if (value == null || value is System.Decimal)
								this.Rate = (System.Decimal?)value;
							OnPropertyChanged("Rate");
							break;						
						case "LastUpdate":
						
							if (value == null || value is System.DateTime)
								this.LastUpdate = (System.DateTime?)value;
							OnPropertyChanged("LastUpdate");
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
		/// Creates one esStrings per entity on first use. The field is NonSerialized, so after
		/// binary deserialization it is created again when next needed.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}

			return esstrings;
		}	
		
		public sealed class esStrings
		{
			public esStrings(esCurrency entity)
			{
				this.entity = entity;
			}

			public System.String CurrencyID
			{
				get
				{
					System.Int32? data = entity.CurrencyID;
					// Each getter returns an empty string for null. Convert.ToString formats
					// numbers and dates with the current culture, which matters for Rate and
					// LastUpdate.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					// A non-numeric string throws FormatException; null or an empty string clears the value.
					entity.CurrencyID = System.String.IsNullOrEmpty(value) ? null : new System.Int32?(System.Convert.ToInt32(value));
				}
			}
			
			public System.String IsoCode
			{
				get
				{
					System.String data = entity.IsoCode;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					entity.IsoCode = value == null ? null : System.Convert.ToString(value);
				}
			}
			
			public System.String Name
			{
				get
				{
					System.String data = entity.Name;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					entity.Name = value == null ? null : System.Convert.ToString(value);
				}
			}
			
			public System.String Rate
			{
				get
				{
					System.Decimal? data = entity.Rate;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					// Unlike CurrencyID, only null clears Rate. An empty or non-numeric string
					// reaches Convert.ToDecimal and throws FormatException, and LastUpdate behaves
					// the same way with Convert.ToDateTime.
					entity.Rate = value == null ? null : new System.Decimal?(System.Convert.ToDecimal(value));
				}
			}
			
			public System.String LastUpdate
			{
				get
				{
					System.DateTime? data = entity.LastUpdate;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					entity.LastUpdate = value == null ? null : new System.DateTime?(System.Convert.ToDateTime(value));
				}
			}
			
			private esCurrency entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Routes loaded results through OnQueryLoaded. It gives the query this entity's connection
		/// only when the query has none, so a query built with its own connection keeps it.
		/// </summary>
		protected void InitQuery(CurrencyQuery query)
		{
    		query.OnLoadDelegate = OnQueryLoaded;
			
            if (!query.es2.HasConnection)
            {
				query.es2.Connection = ((IEntity)this).Connection;
            }
		}
		#endregion		
		
		#region Properties
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return CurrencyMetadata.Meta(); }
		}
		
		
		/// <summary>
		/// Created and initialized on first access, so callers can add conditions to it and then
		/// load through the same query.
		/// </summary>
		public CurrencyQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CurrencyQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query, so later reads of Query return the one just loaded.
		/// </summary>
		public bool Load(CurrencyQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}		
		
		#endregion	
		
		#region Private Fields
		
		/// <summary>
		/// IgnoreDataMember keeps the query out of data-contract serialization.
		/// </summary>
		[IgnoreDataMember]
		private CurrencyQuery query;
		[NonSerialized]
		private esStrings esstrings = null;
		#endregion
	}


}
