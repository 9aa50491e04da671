/*
 * Defines the abstract entity behind a per-bank payment summary, with five column-backed
 * properties that read and write through the esEntity base getters and setters. Each setter raises
 * OnPropertyChanged only when the base setter returns true. SetProperty dispatches by name: null
 * or text goes through the esStrings wrapper, which parses it into the typed property, while
 * already-typed values are assigned directly. The query is created lazily, or replaced through
 * Load, and is always bound to this entity's load callback and connection before it runs.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Read-side entity for the per-bank summary: PayTechBankName, PayValnerelClearingNo and
	/// PayBankDescription identify the bank, Anzahl holds the count and Total the sum.
	/// </summary>
	[Serializable]
	[DataContract]
	abstract public class esVWPayPaymentSummary : esEntity
	{
		/// <summary>
		/// Not serialized, so after deserialization it is null and str() builds a fresh wrapper on
		/// first use.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Left out of data-contract output; the Query getter rebuilds it when it is null.
		/// </summary>
		[IgnoreDataMember]
		private VWPayPaymentSummaryQuery query;
		
		public esVWPayPaymentSummary()
		{
		}

		#region 'Properties'

		#region PayTechBankName

		/// <summary>
		/// EmitDefaultValue = false leaves a null value out of the data-contract output entirely.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String PayTechBankName
		{
			get
			{
				return base.GetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayTechBankName);
			}
			
			set
			{
				// The property change is announced only when the base setter reports true;
				// otherwise no event is raised.
				if(base.SetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayTechBankName, value))
					OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.PayTechBankName);
			}
		}		
		#endregion
		
		#region PayValnerelClearingNo

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String PayValnerelClearingNo
		{
			get
			{
				return base.GetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayValnerelClearingNo);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayValnerelClearingNo, value))
					OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.PayValnerelClearingNo);
			}
		}		
		#endregion
		
		#region PayBankDescription

		[DataMember(EmitDefaultValue = false)]
		public virtual System.String PayBankDescription
		{
			get
			{
				return base.GetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayBankDescription);
			}
			
			set
			{
				if(base.SetSystemString(VWPayPaymentSummaryMetadata.ColumnNames.PayBankDescription, value))
					OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.PayBankDescription);
			}
		}		
		#endregion
		
		#region Anzahl

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? Anzahl
		{
			get
			{
				// Null means the column holds no value, so callers must handle a missing count.
				return base.GetSystemInt32(VWPayPaymentSummaryMetadata.ColumnNames.Anzahl);
			}
			
			set
			{
				if(base.SetSystemInt32(VWPayPaymentSummaryMetadata.ColumnNames.Anzahl, value))
					OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.Anzahl);
			}
		}		
		#endregion
		
		#region Total

		[DataMember(EmitDefaultValue = false)]
		public virtual System.Decimal? Total
		{
			get
			{
				return base.GetSystemDecimal(VWPayPaymentSummaryMetadata.ColumnNames.Total);
			}
			
			set
			{
				if(base.SetSystemDecimal(VWPayPaymentSummaryMetadata.ColumnNames.Total, value))
					OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.Total);
			}
		}		
		#endregion
		
		#endregion
		
		#region Set/Get Properties
		
		/// <summary>
		/// Applies each key through SetProperty, so the first unknown key throws, and keys applied
		/// before it keep their new values.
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
			// Only names that the metadata knows as properties take the typed path; other names
			// fall through to the raw column check below.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and text are parsed through str(). For example, "12" for Anzahl becomes 12,
				// an empty string becomes null, and "abc" throws a FormatException from
				// Convert.ToInt32.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "PayTechBankName": this.str().PayTechBankName = (string)value; break; 
						case "PayValnerelClearingNo": this.str().PayValnerelClearingNo = (string)value; break; 
						case "PayBankDescription": this.str().PayBankDescription = (string)value; break; 
						case "Anzahl": this.str().Anzahl = (string)value; break; 
						case "Total": this.str().Total = (string)value; break; 
						default: break;
					}
				} 
				else 
				{
					switch (name)
					{
						case "Anzahl":
							
							// A value of another type, such as a long 5, is not assigned, but the
							// change notification below is still raised.
							if (value == null || value is System.Int32)
								this.Anzahl = (System.Int32?)value;
							OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.Anzahl);
							break;
						case "Total":
							
							if (value == null || value is System.Decimal)
								this.Total = (System.Decimal?)value;
							OnPropertyChanged(VWPayPaymentSummaryMetadata.PropertyNames.Total);
							break;
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers columns that are present on the row but are not mapped as properties,
				// storing the value as given.
				this.SetColumn(name, value);
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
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
			public esStrings(esVWPayPaymentSummary entity)
			{
				this.entity = entity;
			}
			
			public System.String PayTechBankName
			{
				get
				{
					// Convert.ToString returns a string argument unchanged, so a null name stays
					// null here, while the other text properties return an empty string instead.
					System.String data = entity.PayTechBankName;
					return Convert.ToString(data);
				}
				
				set
				{
					entity.PayTechBankName = Convert.ToString(value);
				}
			}
			
			public System.String PayValnerelClearingNo
			{
				get
				{
					System.String data = entity.PayValnerelClearingNo;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						entity.PayValnerelClearingNo = null;
					else
						entity.PayValnerelClearingNo = Convert.ToString(value);
				}
			}
			
			public System.String PayBankDescription
			{
				get
				{
					System.String data = entity.PayBankDescription;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						entity.PayBankDescription = null;
					else
						entity.PayBankDescription = Convert.ToString(value);
				}
			}
			
			public System.String Anzahl
			{
				get
				{
					System.Int32? data = entity.Anzahl;
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Both null and an empty string clear the count. Any other text is parsed with
					// the current culture.
					if(string.IsNullOrEmpty(value))
						entity.Anzahl = null;
					else
						entity.Anzahl = Convert.ToInt32(value);
				}
			}
			
			public System.String Total
			{
				get
				{
					System.Decimal? data = entity.Total;
					// Formats with the current culture, so 12.5 may read as "12,5"; the setter
					// parses with the same culture, so a round trip within one culture keeps the
					// value.
					return data == null ? string.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Total = null;
					else
						entity.Total = Convert.ToDecimal(value);
				}
			}
			
			private esVWPayPaymentSummary entity;
		}
		#endregion
		
		#region IMetadata Calls

		/// <summary>
		/// SetProperty relies on this metadata to decide whether a name is a known property.
		/// </summary>
		protected override IMetadata Meta 
		{ 
			get 
			{ 
				return VWPayPaymentSummaryMetadata.Meta();
			} 
		}
		#endregion
		
		#region Query Logic
		
		protected void InitQuery(VWPayPaymentSummaryQuery query)
		{
			// Routes loaded rows back into this entity through OnQueryLoaded.
			query.OnLoadDelegate = OnQueryLoaded;
			
			// A connection already set on the query is kept; the entity's own connection is used
			// only as a fallback.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		public VWPayPaymentSummaryQuery Query
		{
			get 
			{
				if (this.query == null)
				{
					this.query = new VWPayPaymentSummaryQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}
		
		/// <summary>
		/// Loads this instance with the provided query.
		/// </summary>
		/// <param name="query">The extended 'query with only the construction parameters specified' to load from. order by, where, having, group by and column selection are retained, but the construction parameters are replaced.</param>		
		public bool Load(VWPayPaymentSummaryQuery query)
		{
			// The query is stored before InitQuery, so the Query getter below returns this query
			// rather than creating a new one.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
	}
}
