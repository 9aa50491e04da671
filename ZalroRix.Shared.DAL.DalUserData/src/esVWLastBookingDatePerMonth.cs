/*
 * Abstract base for the VWLastBookingDatePerMonth entity, exposing its four columns as nullable
 * typed properties over the EntitySpaces column store. SetProperty sends a named value either
 * through the esStrings string converters or through the typed properties, and falls back to extra
 * columns for names not in the metadata. str() and Query are created lazily and cached on the
 * instance. Queries are bound to this entity's load callback and connection before they run.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

using ZalroRix.Shared.DAL.DalUserData;


namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Encapsulates the 'VWLastBookingDatePerMonth' table
    /// </summary>

	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute]
	abstract public class esVWLastBookingDatePerMonth : esEntity
	{		
		/// <summary>
		/// Not serialized, so after deserialization str() recreates it on first use.
		/// </summary>
		[NonSerialized]
		private esVWLastBookingDatePerMonth.esStrings esstrings;

		[System.Runtime.Serialization.IgnoreDataMember]
		private VWLastBookingDatePerMonthQuery query;		

		public esVWLastBookingDatePerMonth()
		{

		}
	
		#region Properties
	
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)] 
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return base.GetSystemGuid(VWLastBookingDatePerMonthMetadata.ColumnNames.AccountId);
			}
			
			// OnPropertyChanged is raised only when SetSystemGuid returns true; the other setters
			// follow the same pattern with their own typed Set call.
			set
			{
				if(base.SetSystemGuid(VWLastBookingDatePerMonthMetadata.ColumnNames.AccountId, value))
					OnPropertyChanged(VWLastBookingDatePerMonthMetadata.PropertyNames.AccountId);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)] 
		public virtual System.Nullable<System.Int32> Year
		{
			get
			{
				return base.GetSystemInt32(VWLastBookingDatePerMonthMetadata.ColumnNames.Year);
			}
			
			set
			{
				if(base.SetSystemInt32(VWLastBookingDatePerMonthMetadata.ColumnNames.Year, value))
					OnPropertyChanged(VWLastBookingDatePerMonthMetadata.PropertyNames.Year);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)] 
		public virtual System.Nullable<System.Int32> Month
		{
			get
			{
				return base.GetSystemInt32(VWLastBookingDatePerMonthMetadata.ColumnNames.Month);
			}
			
			set
			{
				if(base.SetSystemInt32(VWLastBookingDatePerMonthMetadata.ColumnNames.Month, value))
					OnPropertyChanged(VWLastBookingDatePerMonthMetadata.PropertyNames.Month);
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)] 
		public virtual System.Nullable<System.DateTime> MaxBookingDate
		{
			get
			{
				return base.GetSystemDateTime(VWLastBookingDatePerMonthMetadata.ColumnNames.MaxBookingDate);
			}
			
			set
			{
				if(base.SetSystemDateTime(VWLastBookingDatePerMonthMetadata.ColumnNames.MaxBookingDate, value))
					OnPropertyChanged(VWLastBookingDatePerMonthMetadata.PropertyNames.MaxBookingDate);
			}
		}
		
		#endregion

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Each key must be a name SetProperty accepts, or the loop stops at that key's
			// exception with the earlier keys already applied.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Names are matched against property names in the metadata first; a name not found
			// there but present as a column goes to SetColumn, and anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values are parsed by the esStrings setters, so null clears the
				// column and "7" for Month becomes 7.
				if(value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{							
						case "AccountId": this.str().AccountId = (string)value; break;							
						case "Year": this.str().Year = (string)value; break;							
						case "Month": this.str().Month = (string)value; break;							
						case "MaxBookingDate": this.str().MaxBookingDate = (string)value; break;
						
						default: 
							break;
					}
				}
				else
				{
					switch (name)
					{							
						// A value of the wrong type, such as a long for Year, is not assigned, yet
						// OnPropertyChanged still fires for that name; after an assignment the
						// event can fire twice, once from the property setter.
						case "AccountId": if (value == null || value is System.Guid) this.AccountId = (System.Guid?)value;
							OnPropertyChanged("AccountId");
							break;
							
						case "Year": if (value == null || value is System.Int32) this.Year = (System.Int32?)value;
							OnPropertyChanged("Year");
							break;
							
						case "Month": if (value == null || value is System.Int32) this.Month = (System.Int32?)value;
							OnPropertyChanged("Month");
							break;
							
						case "MaxBookingDate": if (value == null || value is System.DateTime) this.MaxBookingDate = (System.DateTime?)value;
							OnPropertyChanged("MaxBookingDate");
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
		
		#region String Properties

		/// <summary>
		/// Created once per entity and reused; it reads and writes through this entity, so it
		/// always reflects current values.
		/// </summary>
		public esVWLastBookingDatePerMonth.esStrings str()
		{
			if (this.esstrings == null)
			{
				this.esstrings = new esVWLastBookingDatePerMonth.esStrings(this);
			}

			return this.esstrings;
		}

		/// <summary>
		/// Used internally by the entity's hierarchical properties.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWLastBookingDatePerMonthMetadata.Meta(); }
		}



		/// <summary>
		/// Query Helper for quick fetching of related entity
		/// </summary>
		public VWLastBookingDatePerMonthQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWLastBookingDatePerMonthQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}		

		/// <summary>
		/// Replaces any cached query and hooks it to this entity, then loads through Query, which
		/// now returns the same object.
		/// </summary>
		public bool Load(VWLastBookingDatePerMonthQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}
		
		protected void InitQuery(VWLastBookingDatePerMonthQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// A connection already set on the query is kept; only a query without one takes this
			// entity's connection.
			if(!query.es2.HasConnection)
			{
                query.es2.Connection = ((IEntity)this).Connection;
			}
		}
				
		#endregion

		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
		public sealed class esStrings
		{
			public esStrings(esVWLastBookingDatePerMonth entity)
			{
				this.entity = entity;
			}
			
	
			public System.String AccountId
			{
				get
				{
					System.Guid? data = entity.AccountId;
					// Null reads as an empty string, and null or empty input clears the column;
					// other text must parse as a Guid or the Guid constructor throws
					// FormatException.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
					{
						entity.AccountId = null;
					}
					else
					{
						entity.AccountId = new System.Guid(value);
					}	
				}
			}
	
			public System.String Year
			{
				get
				{
					System.Int32? data = entity.Year;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
					{
						entity.Year = null;
					}
					else
					{
						// Convert.ToInt32 throws FormatException for non-numeric text and
						// OverflowException beyond the Int32 range.
						entity.Year = System.Convert.ToInt32(value);
					}	
				}
			}
	
			public System.String Month
			{
				get
				{
					System.Int32? data = entity.Month;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
					{
						entity.Month = null;
					}
					else
					{
						entity.Month = System.Convert.ToInt32(value);
					}	
				}
			}
	
			public System.String MaxBookingDate
			{
				get
				{
					System.DateTime? data = entity.MaxBookingDate;
					// Both this getter and the setter's Convert.ToDateTime use the current
					// culture, so the text round-trips only under the same culture.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
					{
						entity.MaxBookingDate = null;
					}
					else
					{
						entity.MaxBookingDate = System.Convert.ToDateTime(value);
					}	
				}
			}
			

			private esVWLastBookingDatePerMonth entity;
		}
	}
}
