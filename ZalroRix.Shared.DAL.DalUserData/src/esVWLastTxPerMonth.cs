/*
 * Base entity for one VWLastTxPerMonth row; it reads and writes the row's five columns through
 * typed getters and setters on esEntity and the shared metadata. Loading goes through a
 * VWLastTxPerMonthQuery that InitQuery wires back to this entity, either passed to Load or created
 * lazily by Query. SetProperty accepts values by property name: text goes through the nested
 * esStrings converter, typed values go straight to the properties, and other names fall back to
 * extra columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esVWLastTxPerMonth : esEntity
	{	
		/// <summary>
		/// Created lazily by str(). It is NonSerialized, so it is rebuilt on the next str() call
		/// after deserialization.
		/// </summary>
		[NonSerialized]
		private esVWLastTxPerMonth.esStrings esstrings;
		
		#region Query Logic
		[IgnoreDataMember]
		private VWLastTxPerMonthQuery query;		
		public esVWLastTxPerMonth()
		{
		}
		
		/// <summary>
		/// Replaces any earlier query, so later Query calls return this one.
		/// </summary>
		public bool Load(VWLastTxPerMonthQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);			
			return this.Query.Load();
		}
		
		protected void InitQuery(VWLastTxPerMonthQuery query)
		{
			// The load delegate lets the query hand its results back to this entity. A connection
			// already set on the query is kept; otherwise the entity's own connection is copied
			// over.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}
		#endregion
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Guid? AccountId
		{
			get
			{
				return this.GetSystemGuid(VWLastTxPerMonthMetadata.ColumnNames.AccountId);
			}
			
			set
			{
				// OnPropertyChanged fires only when SetSystemGuid returns true; the other column
				// setters follow the same rule.
				if(this.SetSystemGuid(VWLastTxPerMonthMetadata.ColumnNames.AccountId, value))
					this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.AccountId);
			}
		}
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Year
		{
			get
			{
				return this.GetSystemInt32(VWLastTxPerMonthMetadata.ColumnNames.Year);
			}
			
			set
			{
				if(this.SetSystemInt32(VWLastTxPerMonthMetadata.ColumnNames.Year, value))
					this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.Year);
			}
		}
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Int32? Month
		{
			get
			{
				return this.GetSystemInt32(VWLastTxPerMonthMetadata.ColumnNames.Month);
			}
			
			set
			{
				if(this.SetSystemInt32(VWLastTxPerMonthMetadata.ColumnNames.Month, value))
					this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.Month);
			}
		}
		[DataMember(EmitDefaultValue=false)]
		virtual public System.DateTime? BookingDate
		{
			get
			{
				return this.GetSystemDateTime(VWLastTxPerMonthMetadata.ColumnNames.BookingDate);
			}
			
			set
			{
				if(this.SetSystemDateTime(VWLastTxPerMonthMetadata.ColumnNames.BookingDate, value))
					this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.BookingDate);
			}
		}
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Decimal? ClosingBalance
		{
			get
			{
				return this.GetSystemDecimal(VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance);
			}
			
			set
			{
				if(this.SetSystemDecimal(VWLastTxPerMonthMetadata.ColumnNames.ClosingBalance, value))
					this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance);
			}
		}
	
		override protected IMetadata Meta
		{
			get
			{
				return VWLastTxPerMonthMetadata.Meta();
			}
		}
		
		public VWLastTxPerMonthQuery Query
		{
			get
			{
				// Created once and wired through InitQuery, then reused for every later call.
				if(this.query == null)
				{
					this.query = new VWLastTxPerMonthQuery();
					this.InitQuery(query);
				}
				
				return this.query;		
			}
		}
		
		
		override public void SetProperties(IDictionary values)
		{
			// Keys are applied in turn through SetProperty, so an unknown key throws partway
			// through and keeps the values already set. A key that is not a string fails the
			// foreach cast.
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and text go through esStrings, which parses the text. For example,
				// SetProperty("Year", "2023") sets Year to 2023 via Convert.ToInt32, while null or
				// an empty string sets Year to null.
				if(value == null || value is string)
				{
					switch (name)
					{
						case VWLastTxPerMonthMetadata.PropertyNames.AccountId:
							this.str().AccountId = (string)value;
							break;								
						case VWLastTxPerMonthMetadata.PropertyNames.Year:
							this.str().Year = (string)value;
							break;								
						case VWLastTxPerMonthMetadata.PropertyNames.Month:
							this.str().Month = (string)value;
							break;								
						case VWLastTxPerMonthMetadata.PropertyNames.BookingDate:
							this.str().BookingDate = (string)value;
							break;								
						case VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance:
							this.str().ClosingBalance = (string)value;
							break;								
						default:
							break;
					}
				}
				else
				{
					// A typed value is assigned only when its type matches exactly, so a long
					// given for Year is dropped. OnPropertyChanged is raised in either case.
					switch (name)
					{
						case VWLastTxPerMonthMetadata.PropertyNames.AccountId:
							
							if (value == null || value is System.Guid)
								this.AccountId = (System.Guid?)value;
							this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.AccountId);
							break;
						case VWLastTxPerMonthMetadata.PropertyNames.Year:
							
							if (value == null || value is System.Int32)
								this.Year = (System.Int32?)value;
							this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.Year);
							break;
						case VWLastTxPerMonthMetadata.PropertyNames.Month:
							
							if (value == null || value is System.Int32)
								this.Month = (System.Int32?)value;
							this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.Month);
							break;
						case VWLastTxPerMonthMetadata.PropertyNames.BookingDate:
							
							if (value == null || value is System.DateTime)
								this.BookingDate = (System.DateTime?)value;
							this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.BookingDate);
							break;
						case VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance:
							
							if (value == null || value is System.Decimal)
								this.ClosingBalance = (System.Decimal?)value;
							this.OnPropertyChanged(VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance);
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
		/// Used internally. For internal use only.
		/// </summary>
		public esVWLastTxPerMonth.esStrings str()
		{
			if (this.esstrings == null)
			{
				this.esstrings = new esVWLastTxPerMonth.esStrings(this);
			}
			
			return this.esstrings;
		}
		
		/// <summary>
		/// Text view of the entity's columns. Empty or null values map to null; AccountId's
		/// getter goes through Convert and its setter through the Guid constructor.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Holds the entity it converts for, so each read and write goes through that entity's
			/// live properties.
			/// </summary>
			public esStrings(esVWLastTxPerMonth entity)
			{
				this.entity = entity;
			}
			
			public System.String AccountId
			{
				get
				{
					// Convert.ToString on a null Guid? returns an empty string, matching the other
					// getters.
					return System.Convert.ToString(this.entity.AccountId);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.AccountId = null;
					else
						this.entity.AccountId = new System.Guid(value);
				}
			}
			public System.String Year
			{
				get
				{
					System.Int32? data = this.entity.Year;
					return data == null ? string.Empty : System.Convert.ToString(data.Value);
				}
				
				set
				{
					// Non-empty text that is not a valid integer, or that is outside the Int32
					// range, makes Convert.ToInt32 throw.
					if(string.IsNullOrEmpty(value))
						this.entity.Year = null;
					else
						this.entity.Year = System.Convert.ToInt32(value);
				}
			}
			public System.String Month
			{
				get
				{
					System.Int32? data = this.entity.Month;
					return data == null ? string.Empty : System.Convert.ToString(data.Value);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.Month = null;
					else
						this.entity.Month = System.Convert.ToInt32(value);
				}
			}
			public System.String BookingDate
			{
				get
				{
					System.DateTime? data = this.entity.BookingDate;
					// Dates are formatted and parsed with the current culture, so text written
					// under one culture may not parse under another.
					return data == null ? string.Empty : System.Convert.ToString(data.Value);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.BookingDate = null;
					else
						this.entity.BookingDate = System.Convert.ToDateTime(value);
				}
			}
			public System.String ClosingBalance
			{
				get
				{
					System.Decimal? data = this.entity.ClosingBalance;
					return data == null ? string.Empty : System.Convert.ToString(data.Value);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						this.entity.ClosingBalance = null;
					else
						this.entity.ClosingBalance = System.Convert.ToDecimal(value);
				}
			}
			private esVWLastTxPerMonth entity;
		}

	}
}
