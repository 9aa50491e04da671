/*
 * Base entity for the VWPaymentList row, with six nullable typed properties that read and write
 * column values through esEntity's typed helpers. Each setter raises OnPropertyChanged only when
 * the helper reports that the value changed. SetProperty routes values by name: null and strings
 * go through the esStrings text view, which parses them, other values go to the typed properties,
 * and names without a property fall back to extra columns. Query and Load share one cached query
 * object, and InitQuery must run on a query before it loads so that results flow back into this
 * entity over its connection.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esVWPaymentList : esEntity
	{
		/// <summary>
		/// Not serialized; str() recreates it lazily.
		/// </summary>
		[System.NonSerialized()]
		private esStrings esstrings;

		/// <summary>
		/// Left out of data-contract serialization; the Query property rebuilds it on demand.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember()]
		VWPaymentListQuery query; 


		public esVWPaymentList()
		{
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public Guid? PaymentListId
		{
			get
			{
				return base.GetSystemGuid(VWPaymentListMetadata.ColumnNames.PaymentListId);
			}
			
			set
			{
                // SetSystemGuid returns true only when the stored value changed, so assigning the
                // same key twice raises the event once.
                if(base.SetSystemGuid(VWPaymentListMetadata.ColumnNames.PaymentListId, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.PaymentListId);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public String Name
		{
			get
			{
				return base.GetSystemString(VWPaymentListMetadata.ColumnNames.Name);
			}
			
			set
			{
                if(base.SetSystemString(VWPaymentListMetadata.ColumnNames.Name, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Name);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public String Description
		{
			get
			{
				return base.GetSystemString(VWPaymentListMetadata.ColumnNames.Description);
			}
			
			set
			{
                if(base.SetSystemString(VWPaymentListMetadata.ColumnNames.Description, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Description);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public Int32? Count
		{
			get
			{
				return base.GetSystemInt32(VWPaymentListMetadata.ColumnNames.Count);
			}
			
			set
			{
                if(base.SetSystemInt32(VWPaymentListMetadata.ColumnNames.Count, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Count);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public Decimal? Amount
		{
			get
			{
				return base.GetSystemDecimal(VWPaymentListMetadata.ColumnNames.Amount);
			}
			
			set
			{
                if(base.SetSystemDecimal(VWPaymentListMetadata.ColumnNames.Amount, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Amount);
				}
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	    virtual public Int32? MandatorId
		{
			get
			{
				return base.GetSystemInt32(VWPaymentListMetadata.ColumnNames.MandatorId);
			}
			
			set
			{
                if(base.SetSystemInt32(VWPaymentListMetadata.ColumnNames.MandatorId, value))
				{
					OnPropertyChanged(VWPaymentListMetadata.ColumnNames.MandatorId);
				}
			}
		}
		
		/// <summary>
		/// Sets a collection of properties at one time.
		/// </summary>
		/// <param name="values">Collection of name/value pairs.</param>
		public override void SetProperties(IDictionary values)
		{
			// Keys are cast to string, so a non-string key throws InvalidCastException. An unknown
			// name throws partway through, leaving the earlier keys already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Assigns a value to a named property.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public override void SetProperty(string name, object value)
		{
			// Looks up the column by property name in the shared metadata; a null result sends the
			// name to the extra-column path.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and text values are parsed through the string view. For example,
				// SetProperty("Count", "12") stores 12, and SetProperty("Count", "") stores null.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{			
						case "PaymentListId" :

							this.str().PaymentListId = (string)value;
							break;								
						case "Name" :

							this.str().Name = (string)value;
							break;								
						case "Description" :

							this.str().Description = (string)value;
							break;								
						case "Count" :

							this.str().Count = (string)value;
							break;								
						case "Amount" :

							this.str().Amount = (string)value;
							break;								
						case "MandatorId" :

							this.str().MandatorId = (string)value;
							break;								
						default:
							break;			
					}
				}
				else
				{
					// Typed values go straight to the properties. A value of another type, such as
					// a long for Count, leaves the column unchanged, but the change event is still
					// raised. Name and Description have no case here, so non-string values for
					// them are ignored.
					switch (name)
					{
						case "PaymentListId":

							if (value == null || value is Guid)
								this.PaymentListId = (Guid?)value;
							OnPropertyChanged(VWPaymentListMetadata.ColumnNames.PaymentListId);
							break;
						case "Count":

							if (value == null || value is Int32)
								this.Count = (Int32?)value;
							OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Count);
							break;
						case "Amount":

							if (value == null || value is Decimal)
								this.Amount = (Decimal?)value;
							OnPropertyChanged(VWPaymentListMetadata.ColumnNames.Amount);
							break;
						case "MandatorId":

							if (value == null || value is Int32)
								this.MandatorId = (Int32?)value;
							OnPropertyChanged(VWPaymentListMetadata.ColumnNames.MandatorId);
							break;
						default:
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Set the extra column if there is no corresponding property
				this.SetColumn(name, value);
			}
			else
				throw new Exception("SetProperty Error: '" + name + "' not found");
		}
		
		/// <summary>
		/// Provides string access to the strongly typed values
		/// </summary>
		public esStrings str()
		{
			// The view is created once and reused for the life of the entity.
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}

		#region Query Logic
		
		protected override IMetadata Meta
		{
			get
			{
				// All entity, collection and query classes for this view share this metadata.
				return VWPaymentListMetadata.Meta();
			}
		}	
		
		/// <summary>
		/// Created and initialised on first use, then reused by later loads.
		/// </summary>
		public VWPaymentListQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWPaymentListQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Used after a Load() method, provides access
		/// to the underlying query used during a Load.
		/// </summary>
		/// <param name="query">The query to Load.</param>
		/// <returns>true if the load was successful, false if no records were found.</returns>
		public bool Load(VWPaymentListQuery query)
		{
			// Replaces the cached query, so later reads of Query return the caller's query, and
			// returns that query's Load result.
			this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
		}

		protected void InitQuery(VWPaymentListQuery query)
		{
            // The delegate hands loaded rows to the base OnQueryLoaded. A connection is copied
            // from the entity only if the query has none, so a connection set by the caller is
            // kept.
            query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(base.OnQueryLoaded);
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		#endregion
		
		
		
		/// <summary>
		/// Text view over the typed properties. Getters format values as strings and setters parse
		/// them back.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWPaymentList entity)
			{
				this.entity = entity;
			}
			
			private esVWPaymentList entity;
			public System.String PaymentListId
			{
				get
				{
					// A null key boxes to null, so Convert.ToString returns an empty string.
					return Convert.ToString(entity.PaymentListId);
				}
				
				set
				{
					// Null or empty text clears the key; new Guid throws on text that is not a
					// GUID.
					entity.PaymentListId = string.IsNullOrEmpty(value) ? (Guid?)null : new Guid(value);
				}
			}
					
			public System.String Name
			{
				get
				{
					return Convert.ToString(entity.Name);
				}
				
				set
				{
					entity.Name = Convert.ToString(value);
				}
			}
					
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					// A null description reads as an empty string, not null.
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
						entity.Description = null;
					else
						entity.Description = Convert.ToString(value);
				}
			}
					
			public System.String Count
			{
				get
				{
					System.Int32? data = entity.Count;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text clears the count. Other text is parsed by
					// Convert.ToInt32, which throws FormatException on non-numeric text and
					// OverflowException outside the Int32 range.
					if(string.IsNullOrEmpty(value))
						entity.Count = null;
					else
						entity.Count = Convert.ToInt32(value);
				}
			}
					
			public System.String Amount
			{
				get
				{
					System.Decimal? data = entity.Amount;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToDecimal parses with the current culture, so "1,5" reads as 1.5
					// under a comma-decimal culture but as 15 under an invariant one.
					if(string.IsNullOrEmpty(value))
						entity.Amount = null;
					else
						entity.Amount = Convert.ToDecimal(value);
				}
			}
					
			public System.String MandatorId
			{
				get
				{
					return Convert.ToString(entity.MandatorId);
				}
				
				set
				{
					entity.MandatorId = Convert.ToInt32(value);
				}
			}

			
		}
	}
}
