/*
 * Holds one planned-transaction row on top of the EntitySpaces esEntity base, with each typed
 * property reading and writing its value by column name and raising OnPropertyChanged only when
 * the Set call reports a change. SetProperties and SetProperty apply values by property name: null
 * or text goes through the nested esStrings view, which parses it into the typed property, while
 * typed values are assigned directly when their type matches. Names missing from the metadata fall
 * back to columns already on the row, and any other name throws. The Query object is created
 * lazily, linked to this entity's load callback and connection, and replaced by Load.
 */
using System;
using System.Collections;
using ZalroRix.Shared.DAL.DalUserData;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Base entity for a planned transaction; property values are held by column name and change
	/// notifications fire only when the stored value actually changes.
	/// </summary>
	[Serializable]
    [System.Runtime.Serialization.DataContract]
    abstract public class esVWPlannedTransaction : esEntity
	{
		public esVWPlannedTransaction()
		{
		}

		#region Object Properties

		/// <summary>
		/// EmitDefaultValue=false leaves the member out of data-contract output while its value is
		/// null, so a missing element reads back as null.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> PlannedTransactionId
		{
			get
			{
				// Property and column share the name here; only Bc maps to a column spelled
				// differently.
				return this.GetSystemGuid("PlannedTransactionId");
			}
			
			set
			{
				// The boolean result gates the event, so assigning the same Guid twice in a row
				// raises PropertyChanged once.
				if (this.SetSystemGuid("PlannedTransactionId", value))
				{
					this.OnPropertyChanged("PlannedTransactionId");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Description
		{
			get
			{
				return this.GetSystemString("Description");
			}
			
			set
			{
				if (this.SetSystemString("Description", value))
				{
					this.OnPropertyChanged("Description");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return this.GetSystemGuid("AccountId");
			}
			
			set
			{
				if (this.SetSystemGuid("AccountId", value))
				{
					this.OnPropertyChanged("AccountId");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Number
		{
			get
			{
				return this.GetSystemString("Number");
			}
			
			set
			{
				if (this.SetSystemString("Number", value))
				{
					this.OnPropertyChanged("Number");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Currency
		{
			get
			{
				return this.GetSystemString("Currency");
			}
			
			set
			{
				if (this.SetSystemString("Currency", value))
				{
					this.OnPropertyChanged("Currency");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String PropNumber
		{
			get
			{
				return this.GetSystemString("PropNumber");
			}
			
			set
			{
				if (this.SetSystemString("PropNumber", value))
				{
					this.OnPropertyChanged("PropNumber");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Bc
		{
			get
			{
				// The column is named BC while the property is Bc; SetProperty and the change
				// event use Bc.
				return this.GetSystemString("BC");
			}
			
			set
			{
				if (this.SetSystemString("BC", value))
				{
					this.OnPropertyChanged("Bc");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Type
		{
			get
			{
				return this.GetSystemInt32("Type");
			}
			
			set
			{
				if (this.SetSystemInt32("Type", value))
				{
					this.OnPropertyChanged("Type");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Decimal> Amount
		{
			get
			{
				return this.GetSystemDecimal("Amount");
			}
			
			set
			{
				if (this.SetSystemDecimal("Amount", value))
				{
					this.OnPropertyChanged("Amount");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Periode
		{
			get
			{
				return this.GetSystemInt32("Periode");
			}
			
			set
			{
				if (this.SetSystemInt32("Periode", value))
				{
					this.OnPropertyChanged("Periode");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String FirstEvent
		{
			get
			{
				return this.GetSystemString("FirstEvent");
			}
			
			set
			{
				if (this.SetSystemString("FirstEvent", value))
				{
					this.OnPropertyChanged("FirstEvent");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				return this.GetSystemInt32("Flag");
			}
			
			set
			{
				if (this.SetSystemInt32("Flag", value))
				{
					this.OnPropertyChanged("Flag");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> SplitCount
		{
			get
			{
				return this.GetSystemInt32("SplitCount");
			}
			
			set
			{
				if (this.SetSystemInt32("SplitCount", value))
				{
					this.OnPropertyChanged("SplitCount");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Category
		{
			get
			{
				return this.GetSystemString("Category");
			}
			
			set
			{
				if (this.SetSystemString("Category", value))
				{
					this.OnPropertyChanged("Category");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String CostCenter
		{
			get
			{
				return this.GetSystemString("CostCenter");
			}
			
			set
			{
				if (this.SetSystemString("CostCenter", value))
				{
					this.OnPropertyChanged("CostCenter");
				}
			}
		}

		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
		public virtual System.String Comment
		{
			get
			{
				return this.GetSystemString("Comment");
			}
			
			set
			{
				if (this.SetSystemString("Comment", value))
				{
					this.OnPropertyChanged("Comment");
				}
			}
		}

		#endregion

		//---------------- ALL OF THE METHODS BELOW WORK WITH PROPERTY NAMES -----
		//--------------------------------------------------------------------------

		#region Set Properties Methods

		public override void SetProperties(IDictionary values)
		{
			// Each key is cast to string by the foreach, so a non-string key throws
			// InvalidCastException; values already applied before a failing key stay set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);	
			}
		}

		/// <summary>
		/// Accepts either text or a typed value for a known property name, or any value for a
		/// column already on the row.
		/// </summary>
		public override void SetProperty(string name, object value)
		{							
			// Names are checked against property metadata first, then against extra columns; an
			// unknown name throws.
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and string values are routed through str(), which converts text; a null for
				// PlannedTransactionId therefore throws in conversion there.
				if (value == null || value is System.String)
				{
					// Example: SetProperty("Amount", "12.50") reaches str().Amount, which stores
					// 12.50m; SetProperty("Amount", null) reaches the same setter and stores null.
					switch (name)
					{
						case "PlannedTransactionId": this.str().PlannedTransactionId = (string)value; break;
						case "Description": this.str().Description = (string)value; break;
						case "AccountId": this.str().AccountId = (string)value; break;
						case "Number": this.str().Number = (string)value; break;
						case "Currency": this.str().Currency = (string)value; break;
						case "PropNumber": this.str().PropNumber = (string)value; break;
						// The case label is the property name Bc, not the column name BC used
						// inside the property.
						case "Bc": this.str().Bc = (string)value; break;
						case "Type": this.str().Type = (string)value; break;
						case "Amount": this.str().Amount = (string)value; break;
						case "Periode": this.str().Periode = (string)value; break;
						case "FirstEvent": this.str().FirstEvent = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "SplitCount": this.str().SplitCount = (string)value; break;
						case "Category": this.str().Category = (string)value; break;
						case "CostCenter": this.str().CostCenter = (string)value; break;
						case "Comment": this.str().Comment = (string)value; break;
					}
				}
				else
				{
					switch (name)
					{
						// Values of the wrong type are ignored without error, yet the change event
						// still fires. Properties without a case here, such as Description, are
						// silently skipped for non-string values.
						case "PlannedTransactionId":					
							if (value == null || value is System.Guid)
								this.PlannedTransactionId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("PlannedTransactionId");
							break;
						case "AccountId":					
							if (value == null || value is System.Guid)
								this.AccountId = (System.Nullable<System.Guid>)value;
							OnPropertyChanged("AccountId");
							break;
						// Example: SetProperty("Type", 5L) passes a long, which is not an Int32,
						// so Type keeps its old value while the event below still fires.
						case "Type":					
							if (value == null || value is System.Int32)
								this.Type = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Type");
							break;
						case "Amount":					
							if (value == null || value is System.Decimal)
								this.Amount = (System.Nullable<System.Decimal>)value;
							OnPropertyChanged("Amount");
							break;
						case "Periode":					
							if (value == null || value is System.Int32)
								this.Periode = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Periode");
							break;
						case "Flag":					
							if (value == null || value is System.Int32)
								this.Flag = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("Flag");
							break;
						case "SplitCount":					
							if (value == null || value is System.Int32)
								this.SplitCount = (System.Nullable<System.Int32>)value;
							OnPropertyChanged("SplitCount");
							break;
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				// Covers columns present on the row but absent from the metadata, such as extra
				// query columns.
				this.SetColumn(name, value);			
			}
			else
			{
				// Switch cases compare names exactly, so only the spellings listed above reach the
				// typed branches.
				throw new Exception("SetProperty Error: '" + name + "' not found");							
			}
		}

		#endregion

		#region String Properties

		/// <summary>
		/// Created lazily and not serialized, so it is rebuilt after deserialization.
		/// </summary>
		public esStrings str()
		{
			// One esStrings instance is made per entity and reused on every later call.
			if (this.esstrings == null)
			{
				this.esstrings = new esStrings(this);
			}
			
			return this.esstrings;
		}
		
		[System.NonSerialized]
		private esStrings esstrings = null;

		/// <summary>
		/// String view of the entity: string getters return an empty string for null, while the
		/// Guid, Amount, Periode and FirstEvent getters go through Convert.ToString.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Every getter and setter goes through the entity's typed properties, so change checks
			/// and PropertyChanged events apply to text writes too.
			/// </summary>
			public esStrings(esVWPlannedTransaction entity)
			{
				this.entity = entity;
			}
			
			public System.String PlannedTransactionId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PlannedTransactionId;
			
   					// Convert.ToString boxes the nullable, so a missing key reads as an empty
   					// string and a set one in the hyphenated 36-character form.
   					return System.Convert.ToString(data);				
				}
				
				// Guid parsing accepts several textual forms, with or without hyphens or braces,
				// so the text read back can be spelled differently from the text written.
				set
				{
		  			// Null or empty text clears the key; other text must be a valid Guid string, or
		  			// it throws.
		  			entity.PlannedTransactionId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					// Null and empty both read as an empty string here, so callers of this view
					// cannot tell them apart.
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					// Unlike the numeric setters, an empty string is stored as an empty string;
					// only null clears the column.
					if (value == null)
					{
						entity.Description = null;
					}
					else
					{
		  				entity.Description = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
			
   					return System.Convert.ToString(data);				
				}
				
				set
				{
		  			// Text that is not a Guid, such as "abc", throws FormatException from the Guid
		  			// constructor and leaves AccountId unchanged.
		  			entity.AccountId = System.String.IsNullOrEmpty(value) ? null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
			
			public System.String Number
			{
				get
				{
					System.String data = entity.Number;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.Number = null;
					}
					else
					{
		  				entity.Number = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.Currency = null;
					}
					else
					{
		  				entity.Currency = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String PropNumber
			{
				get
				{
					System.String data = entity.PropNumber;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.PropNumber = null;
					}
					else
					{
		  				entity.PropNumber = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String Bc
			{
				get
				{
					System.String data = entity.Bc;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.Bc = null;
					}
					else
					{
		  				entity.Bc = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String Type
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Type;
					// A stored 5 reads as "5"; null reads as an empty string.
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					// Both null and empty text clear the column, so "" written here reads back as
					// "".
					if (string.IsNullOrEmpty(value))
					{
						entity.Type = null;
					}
					else
					{
		  				// Uses current culture; text such as "12" gives 12, while "1.5" or an
		  				// out-of-range value throws.
		  				entity.Type = System.Convert.ToInt32(value);							
					}
				}
			}
			
			public System.String Amount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
			
   					// Formatting follows the current culture and keeps the decimal's scale: 12.50m
   					// reads as "12.50" with a period separator, or "12,50" where the culture uses
   					// a comma.
   					return System.Convert.ToString(data);				
				}
				
				set
				{
		  			// Convert.ToDecimal of null gives 0, so null or empty text is stored as null
		  			// before conversion.
		  			entity.Amount = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Decimal>(System.Convert.ToDecimal(value));
				}
			}
			
			public System.String Periode
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Periode;
			
   					// A null Periode boxes to null, which Convert.ToString turns into an empty
   					// string.
   					return System.Convert.ToString(data);				
				}
				
				set
				{
		  			// Convert.ToInt32 of null gives 0, so null or empty text is stored as null
		  			// before conversion.
		  			entity.Periode = string.IsNullOrEmpty(value) ? null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String FirstEvent
			{
				get
				{
					System.String data = entity.FirstEvent;
			
   					// Convert.ToString of a string returns it as is, so a null FirstEvent reads
   					// back as null, unlike the other text columns here.
   					return System.Convert.ToString(data);				
				}
				
				set
				{
		  			// Null stays null and empty text stays empty; no conversion to another type
		  			// takes place.
		  			entity.FirstEvent = System.Convert.ToString(value);
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Flag;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (string.IsNullOrEmpty(value))
					{
						entity.Flag = null;
					}
					else
					{
		  				// Text beyond the Int32 range, such as "3000000000", throws
		  				// OverflowException before Flag is touched.
		  				entity.Flag = System.Convert.ToInt32(value);							
					}
				}
			}
			
			public System.String SplitCount
			{
				get
				{
					System.Nullable<System.Int32> data = entity.SplitCount;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (string.IsNullOrEmpty(value))
					{
						entity.SplitCount = null;
					}
					else
					{
		  				// Parsing uses the current culture; surrounding whitespace is allowed,
		  				// while "2.0" throws FormatException.
		  				entity.SplitCount = System.Convert.ToInt32(value);							
					}
				}
			}
			
			public System.String Category
			{
				get
				{
					System.String data = entity.Category;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.Category = null;
					}
					else
					{
		  				entity.Category = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String CostCenter
			{
				get
				{
					System.String data = entity.CostCenter;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.CostCenter = null;
					}
					else
					{
		  				entity.CostCenter = System.Convert.ToString(value);							
					}
				}
			}
			
			public System.String Comment
			{
				get
				{
					System.String data = entity.Comment;
					return data == null ? System.String.Empty : System.Convert.ToString(data);									
				}
				
				set
				{   				
					if (value == null)
					{
						entity.Comment = null;
					}
					else
					{
		  				entity.Comment = System.Convert.ToString(value);							
					}
				}
			}			
			
			/// <summary>
			/// Back-reference set once by the constructor; all reads and writes of this view go
			/// through it.
			/// </summary>
			private esVWPlannedTransaction entity;
		}
		#endregion	
		
		#region Query Logic
		/// <summary>
		/// Excluded from data-contract serialization, so a deserialized entity builds a fresh query
		/// on its first Query access.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]		
		private VWPlannedTransactionQuery query;		
		
		protected override IMetadata Meta
		{
			// Column lookups in SetProperty use this metadata to recognize property names.
			get{ return VWPlannedTransactionMetadata.Meta();}
		}
		
		public VWPlannedTransactionQuery Query
		{
			get
			{
				// Created and initialized once, so conditions added through Query accumulate on
				// the same object until Load replaces it.
				if(this.query == null)
				{
		        			this.query = new VWPlannedTransactionQuery();
		        			this.InitQuery(query);
				}
				return this.query;
			}
		}

	
		/// <summary>
		/// Replaces the entity's current query; conditions built earlier on Query are discarded.
		/// </summary>
		public bool Load(VWPlannedTransactionQuery query)
		{
			// The field is assigned before InitQuery, so the Query getter below finds it non-null
			// and does not build or initialize a second query.
			this.query = query;				
			this.InitQuery(this.query);
			return this.Query.Load();
		}
				
		protected void InitQuery(VWPlannedTransactionQuery query)
		{
			// Hands the query's load callback to this entity's OnQueryLoaded, so loaded data is
			// passed back to this entity.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one takes the
			// entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}	
		
		#endregion
	}
}
