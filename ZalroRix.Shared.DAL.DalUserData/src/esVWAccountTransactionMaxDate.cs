/*
 * Abstract entity base for a row with three string columns and a nullable booking date, stored
 * through esEntity's column accessors. Each setter raises OnPropertyChanged only when the base
 * setter returns true. SetProperty routes values by property name. Strings and null go through
 * esStrings, which treats empty text as null and parses date text with Convert.ToDateTime. Any
 * other value type is handled only for MaxBookingDate. Query and Load give their query this
 * entity's load callback and, if the query has none, its connection.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Data.Common;
using System.Collections;
using ZalroRix.Shared.DAL.DalShared;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	abstract public class esVWAccountTransactionMaxDate : esEntity
	{
		
		[NonSerialized]
		private esStrings esstrings;
		
		[IgnoreDataMember]
		private VWAccountTransactionMaxDateQuery query = null;
		
		public esVWAccountTransactionMaxDate()
		{
		}

		#region Data Properties
		
		[DataMember(EmitDefaultValue = false)]
		virtual public string Number
		{
			get
			{
				return this.GetSystemString("Number");
			}

			set
			{
				if(base.SetSystemString("Number", value))
					OnPropertyChanged("Number");
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		virtual public string PropNumber
		{
			get
			{
				return this.GetSystemString("PropNumber");
			}

			set
			{
				if(base.SetSystemString("PropNumber", value))
					OnPropertyChanged("PropNumber");
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		virtual public string Bc
		{
			get
			{
				// The Bc property is stored under column "BC", while the change notification uses
				// "Bc".
				return this.GetSystemString("BC");
			}

			set
			{
				if(base.SetSystemString("BC", value))
					OnPropertyChanged("Bc");
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		virtual public System.DateTime? MaxBookingDate
		{
			get
			{
				return base.GetSystemDateTime("MaxBookingDate");
			}

			set
			{
				if(base.SetSystemDateTime("MaxBookingDate", value))
					OnPropertyChanged("MaxBookingDate");
			}
		}		
		
		#endregion

		public override void SetProperties(IDictionary values)
		{
			// Calls SetProperty once per key, so an unknown key throws partway through and leaves
			// the keys before it applied.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// Names known to the metadata are set through the typed properties. Other names the
			// entity holds as columns are set raw through SetColumn, and anything else throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and text take the string route. For example, SetProperty("MaxBookingDate",
				// "") sets str().MaxBookingDate to "", which stores null.
				if(value == null || value is string)
				{
					switch (name)
					{
						case "Number":
							this.str().Number = (string)value;
							break;
	
						case "PropNumber":
							this.str().PropNumber = (string)value;
							break;
	
						case "Bc":
							this.str().Bc = (string)value;
							break;
	
						case "MaxBookingDate":
							this.str().MaxBookingDate = (string)value;
							break;
	
					   // A metadata name not listed here is ignored without error.
					   default:
							break;
					}
				}
				else
				{
					switch (name)
					{
						case "MaxBookingDate":
							// A non-null value that is not a DateTime, such as an int, leaves
							// MaxBookingDate unchanged, though OnPropertyChanged is still raised
							// on the next line.
							if (value == null || value is System.DateTime)
								this.MaxBookingDate = (System.DateTime?)value;
							OnPropertyChanged("MaxBookingDate");
							break;
					
						// Non-string values for Number, PropNumber and Bc fall here and are
						// ignored.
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
		/// Returns one esStrings per entity, created on first call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		
		/// <summary>
		/// Used internally by the entity's DynamicQuery mechanism.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return VWAccountTransactionMaxDateMetadata.Meta(); }
		}
		
		public VWAccountTransactionMaxDateQuery Query
		{
			get
			{
				// Created once and given this entity's callback and connection by InitQuery.
				if(this.query == null)
				{
					this.query = new VWAccountTransactionMaxDateQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public bool Load(VWAccountTransactionMaxDateQuery query)
		{
			// Replaces the stored query, so later reads of Query return the one passed in.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(VWAccountTransactionMaxDateQuery query)
		{
			// Query results reach the entity through OnQueryLoaded. The connection is copied only
			// when the query has none, so a connection the caller set is kept.
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		#region Dynamic Enums
		
		/// <summary>
		/// Text view of the entity's properties. Reads return String.Empty for null, and writes
		/// turn null or empty text into null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWAccountTransactionMaxDate entity)
			{
				this.entity = entity;
			}
			
			private esVWAccountTransactionMaxDate entity;
			
			public String Number
			{
				get
				{
					System.String data = entity.Number;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Number = null;
					else
						entity.Number = Convert.ToString(value);
				}
			}
			public String PropNumber
			{
				get
				{
					System.String data = entity.PropNumber;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.PropNumber = null;
					else
						entity.PropNumber = Convert.ToString(value);
				}
			}
			public String Bc
			{
				get
				{
					System.String data = entity.Bc;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Bc = null;
					else
						entity.Bc = Convert.ToString(value);
				}
			}
			public String MaxBookingDate
			{
				get
				{
					System.DateTime? data = entity.MaxBookingDate;
					// Formats with the current culture, and the setter parses with
					// Convert.ToDateTime, so round-tripping date text depends on the culture in
					// use.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.MaxBookingDate = null;
					else
						entity.MaxBookingDate = Convert.ToDateTime(value);
				}
			}
		
		}
		
		#endregion
	}
}
