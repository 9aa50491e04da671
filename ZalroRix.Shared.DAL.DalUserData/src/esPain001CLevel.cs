/*
 * Abstract base for one Pain001CLevel row. Typed properties read and write named columns through
 * the base GetSystem and SetSystem helpers and raise OnPropertyChanged only when the setter
 * reports a change; the two foreign key setters also drop the cached parent entity. str() gives a
 * string view of the same values, which SetProperty uses when incoming data is text or null.
 * Loading goes either through a dynamic query on the lazily created Pain001CLevelQuery or through
 * the stored procedure the metadata names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esPain001CLevel : esEntity
	{
		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Pain001BLevel _UpToPain001BLevelByPain001BLevelId;
		/// <summary>
		/// Cached parent reached through PaymentId, like the field above for Pain001BLevelId; the
		/// matching key setter nulls it when the key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Payment _UpToPaymentByPaymentId;

		public esPain001CLevel()
		{
		}

		#region LoadBy... Methods
		
		/// <summary>
		/// Picks the path from the connection's access type: DynamicSQL filters a new query on the
		/// key, and any other value calls the load-by-key stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid pain001CLevelId)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(pain001CLevelId);
			else
				return LoadByPrimaryKeyStoredProcedure(pain001CLevelId);
		}

		/// <summary>
		/// Same as the overload above, but the caller's access type overrides the connection
		/// setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid pain001CLevelId)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(pain001CLevelId);
			else
				return LoadByPrimaryKeyStoredProcedure(pain001CLevelId);
		}

		/// <summary>
		/// Goes through Load(query), so the new query replaces any query the entity held before.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid pain001CLevelId)
		{
		    Pain001CLevelQuery query = new Pain001CLevelQuery();

			query.Where(query.Pain001CLevelId == pain001CLevelId);
			return Load(query);
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid pain001CLevelId)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's parameter; the procedure name
			// comes from es.spLoadByPrimaryKey.
			parms.Add("Pain001CLevelId", pain001CLevelId);
			return base.Load(esQueryType.StoredProcedure, 
						this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion

		#region Properties
			
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? Pain001CLevelId
		{
			get
			{
				return base.GetSystemGuid(Pain001CLevelMetadata.ColumnNames.Pain001CLevelId);
			}
			
			set
			{
				// The event fires only when SetSystemGuid returns true; every property below
				// follows the same pattern.
				if(base.SetSystemGuid(Pain001CLevelMetadata.ColumnNames.Pain001CLevelId, value))
					this.OnPropertyChanged("Pain001CLevelId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? Pain001BLevelId
		{
			get
			{
				return base.GetSystemGuid(Pain001CLevelMetadata.ColumnNames.Pain001BLevelId);
			}
			
			set
			{
				if(base.SetSystemGuid(Pain001CLevelMetadata.ColumnNames.Pain001BLevelId, value))
				{
					// On a change the cached parent is cleared first, and then the changes to the
					// navigation property and the key are announced, so a listener reading the
					// parent does not get the old cached one.
					this._UpToPain001BLevelByPain001BLevelId = null;
					this.OnPropertyChanged("UpToPain001BLevelByPain001BLevelId");
					this.OnPropertyChanged("Pain001BLevelId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Guid? PaymentId
		{
			get
			{
				return base.GetSystemGuid(Pain001CLevelMetadata.ColumnNames.PaymentId);
			}
			
			set
			{
				if(base.SetSystemGuid(Pain001CLevelMetadata.ColumnNames.PaymentId, value))
				{
					this._UpToPaymentByPaymentId = null;
					this.OnPropertyChanged("UpToPaymentByPaymentId");
					this.OnPropertyChanged("PaymentId");
				}
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String InstrId
		{
			get
			{
				return base.GetSystemString(Pain001CLevelMetadata.ColumnNames.InstrId);
			}
			
			set
			{
				if(base.SetSystemString(Pain001CLevelMetadata.ColumnNames.InstrId, value))
					this.OnPropertyChanged("InstrId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String EndToEndId
		{
			get
			{
				return base.GetSystemString(Pain001CLevelMetadata.ColumnNames.EndToEndId);
			}
			
			set
			{
				if(base.SetSystemString(Pain001CLevelMetadata.ColumnNames.EndToEndId, value))
					this.OnPropertyChanged("EndToEndId");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String LclInstrm
		{
			get
			{
				return base.GetSystemString(Pain001CLevelMetadata.ColumnNames.LclInstrm);
			}
			
			set
			{
				if(base.SetSystemString(Pain001CLevelMetadata.ColumnNames.LclInstrm, value))
					this.OnPropertyChanged("LclInstrm");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String Currency
		{
			get
			{
				return base.GetSystemString(Pain001CLevelMetadata.ColumnNames.Currency);
			}
			
			set
			{
				if(base.SetSystemString(Pain001CLevelMetadata.ColumnNames.Currency, value))
					this.OnPropertyChanged("Currency");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal(Pain001CLevelMetadata.ColumnNames.Amount);
			}
			
			set
			{
				if(base.SetSystemDecimal(Pain001CLevelMetadata.ColumnNames.Amount, value))
					this.OnPropertyChanged("Amount");
			}
		}
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.String CdtrRefInf
		{
			get
			{
				return base.GetSystemString(Pain001CLevelMetadata.ColumnNames.CdtrRefInf);
			}
			
			set
			{
				if(base.SetSystemString(Pain001CLevelMetadata.ColumnNames.CdtrRefInf, value))
					this.OnPropertyChanged("CdtrRefInf");
			}
		}
		
		#endregion

		#region String Properties
		
		#region esStrings
		
		/// <summary>
		/// Created on first call and reused. The field is NonSerialized, so after deserialization
		/// the next call builds a fresh wrapper around this entity.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}
		
		[NonSerialized]
		private esStrings esstrings;
		
		public sealed class esStrings
		{
			public esStrings(esPain001CLevel entity)
			{
				this.entity = entity;
			}
			
			public System.String Pain001CLevelId
			{
				get
				{
					System.Guid? data = entity.Pain001CLevelId;
					// A null Guid reads as an empty string, which the setter turns back into null,
					// so the text round-trips.
					return data == null ? string.Empty : data.Value.ToString();
				}
				
				set
				{
					// Null or empty text, which the getter returns for a null value, clears the
					// key. Unparseable text makes new Guid throw FormatException.
					entity.Pain001CLevelId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String Pain001BLevelId
			{
				get
				{
					System.Guid? data = entity.Pain001BLevelId;
					return data == null ? string.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.Pain001BLevelId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String PaymentId
			{
				get
				{
					System.Guid? data = entity.PaymentId;
					return data == null ? string.Empty : data.Value.ToString();
				}
				
				set
				{
					entity.PaymentId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
				}
			}
				
			public System.String InstrId
			{
				get
				{
					System.String data = entity.InstrId;
					// InstrId, EndToEndId and Currency read null as null, while LclInstrm and
					// CdtrRefInf read null as ""; for example, an unset Currency gives null but an
					// unset CdtrRefInf gives "". All their setters store "" as "", not null.
					return data == null ? null : data.ToString();
				}
				
				set
				{
					if (value == null)
							entity.InstrId = null;
					else
					{
						entity.InstrId = value.ToString();
					}
				}
			}
				
			public System.String EndToEndId
			{
				get
				{
					System.String data = entity.EndToEndId;
					return data == null ? null : data.ToString();
				}
				
				set
				{
					if (value == null)
							entity.EndToEndId = null;
					else
					{
						entity.EndToEndId = value.ToString();
					}
				}
			}
				
			public System.String LclInstrm
			{
				get
				{
					System.String data = entity.LclInstrm;
					return data == null ? string.Empty : data.ToString();
				}
				
				set
				{
					entity.LclInstrm = value == null ? default(System.String) : value.ToString();  
				}
			}
				
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					return data == null ? null : data.ToString();
				}
				
				set
				{
					if (value == null)
							entity.Currency = null;
					else
					{
						entity.Currency = value.ToString();
					}
				}
			}
				
			public System.String Amount
			{
				get
				{
					System.Decimal? data = entity.Amount;
					// Formats with the current culture, matching the setter's parse; 12.5 reads
					// "12,5" under a decimal-comma culture and parses back under that same
					// culture.
					return data == null ? string.Empty : data.Value.ToString();
				}
				
				set
				{
					// Setting null clears Amount. Unparseable text throws FormatException, and
					// parsing uses the current culture.
					entity.Amount = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value);
				}
			}
				
			public System.String CdtrRefInf
			{
				get
				{
					System.String data = entity.CdtrRefInf;
					return data == null ? string.Empty : data.ToString();
				}
				
				set
				{
					entity.CdtrRefInf = value == null ? default(System.String) : value.ToString();  
				}
			}
			

			private esPain001CLevel entity;
		}
		#endregion
		
		#region Deserialize Overrides

		/// <summary>
		/// Applies each key through SetProperty in the dictionary's enumeration order; an unknown
		/// key throws and leaves the keys already applied in place.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Routes by name. A property known to the metadata is set through str() when the value is
		/// null or text, or directly when it is a Guid or decimal. A name that is only an extra
		/// column goes to SetColumn, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null always takes this branch, so SetProperty("Amount", null) clears Amount
				// through str().Amount, and SetProperty("Amount", "3.75") parses the text.
				if (value == null || value is string)
				{	
					switch (name)
					{
						case "Pain001CLevelId":				this.str().Pain001CLevelId = (string)value; break;
						case "Pain001BLevelId":				this.str().Pain001BLevelId = (string)value; break;
						case "PaymentId":					this.str().PaymentId = (string)value; break;
						case "InstrId":							this.str().InstrId = (string)value; break;
						case "EndToEndId":					this.str().EndToEndId = (string)value; break;
						case "LclInstrm":						this.str().LclInstrm = (string)value; break;
						case "Currency":						this.str().Currency = (string)value; break;
						case "Amount":							this.str().Amount = (string)value; break;
						case "CdtrRefInf":					this.str().CdtrRefInf = (string)value; break;
					}
				}
				else
				{
					// Non-text values are handled only for the Guid and decimal columns. A value
					// of another type fails the is test and is not assigned, and non-text values
					// for the string columns fall to default and leave the value unchanged.
					switch (name)
					{
						case "Pain001CLevelId":
							
							if (value == null || value is System.Guid)
								this.Pain001CLevelId = (System.Guid?)value;
								OnPropertyChanged("Pain001CLevelId");
							break;
						case "Pain001BLevelId":
							
							if (value == null || value is System.Guid)
								this.Pain001BLevelId = (System.Guid?)value;
								OnPropertyChanged("Pain001BLevelId");
							break;
						case "PaymentId":
							
							if (value == null || value is System.Guid)
								this.PaymentId = (System.Guid?)value;
								OnPropertyChanged("PaymentId");
							break;
						case "Amount":
							
							if (value == null || value is System.Decimal)
								this.Amount = (System.Decimal?)value;
								OnPropertyChanged("Amount");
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
		

		#endregion
		
		#region Query Logic
		protected override IMetadata Meta
		{
			get
			{
				// Every entity shares the metadata singleton, which FindByPropertyName above
				// searches.
				return Pain001CLevelMetadata.Meta();
			}
		}	
		
		public Pain001CLevelQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new Pain001CLevelQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query so that Query returns this one afterwards. The query is wired
		/// before loading so its load delegate points at this entity's OnQueryLoaded.
		/// </summary>
		public bool Load(Pain001CLevelQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(Pain001CLevelQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one takes the
			// entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
    	
		#region Serialization Logic
		/// <summary>
		/// Explicitly removes the Query object from the serialization
		/// so only actual data members are serialized.
		/// </summary>
		[IgnoreDataMember]
		Pain001CLevelQuery query;
		#endregion
	}
}
