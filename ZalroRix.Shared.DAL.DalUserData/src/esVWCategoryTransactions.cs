using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract, so rows are used through a derived class; the column layout comes from
	/// VWCategoryTransactionsMetadata through Meta.
	/// </summary>
	[Serializable, DataContract]
	public abstract class esVWCategoryTransactions : esEntity
	{
		public esVWCategoryTransactions()
		{
		}
	
		/// <summary>
		/// EmitDefaultValue = false makes the data contract serializer leave out this member, and
		/// every other member marked the same way, while it is null, so a deserialized copy reads
		/// null for it.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> CategoryId
		{
			get
			{
				return base.GetSystemGuid("CategoryId");
			}
			
			set
			{
				// The change notification fires only when SetSystemGuid returns true; every typed
				// setter below follows this pattern with its own helper.
				if(base.SetSystemGuid("CategoryId", value))
				{
					OnPropertyChanged("CategoryId");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Name
		{
			get
			{
				return base.GetSystemString("Name");
			}
			
			set
			{
				if(base.SetSystemString("Name", value))
				{
					OnPropertyChanged("Name");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> MainCategoryId
		{
			get
			{
				return base.GetSystemGuid("MainCategoryId");
			}
			
			set
			{
				if(base.SetSystemGuid("MainCategoryId", value))
				{
					OnPropertyChanged("MainCategoryId");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int16> Type
		{
			get
			{
				return base.GetSystemInt16("Type");
			}
			
			set
			{
				if(base.SetSystemInt16("Type", value))
				{
					OnPropertyChanged("Type");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String MainName
		{
			get
			{
				return base.GetSystemString("MainName");
			}
			
			set
			{
				if(base.SetSystemString("MainName", value))
				{
					OnPropertyChanged("MainName");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Index
		{
			get
			{
				return base.GetSystemInt32("Index");
			}
			
			set
			{
				if(base.SetSystemInt32("Index", value))
				{
					OnPropertyChanged("Index");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				return base.GetSystemInt32("Flag");
			}
			
			set
			{
				if(base.SetSystemInt32("Flag", value))
				{
					OnPropertyChanged("Flag");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Comment
		{
			get
			{
				return base.GetSystemString("Comment");
			}
			
			set
			{
				if(base.SetSystemString("Comment", value))
				{
					OnPropertyChanged("Comment");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Decimal> Amount
		{
			get
			{
				return base.GetSystemDecimal("Amount");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount", value))
				{
					OnPropertyChanged("Amount");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				return base.GetSystemGuid("AccountTransactionId");
			}
			
			set
			{
				if(base.SetSystemGuid("AccountTransactionId", value))
				{
					OnPropertyChanged("AccountTransactionId");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> BookingDate
		{
			get
			{
				return base.GetSystemDateTime("BookingDate");
			}
			
			set
			{
				if(base.SetSystemDateTime("BookingDate", value))
				{
					OnPropertyChanged("BookingDate");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BookingText1
		{
			get
			{
				return base.GetSystemString("BookingText1");
			}
			
			set
			{
				if(base.SetSystemString("BookingText1", value))
				{
					OnPropertyChanged("BookingText1");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}
			
			set
			{
				if(base.SetSystemGuid("AccountId", value))
				{
					OnPropertyChanged("AccountId");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Number
		{
			get
			{
				return base.GetSystemString("Number");
			}
			
			set
			{
				if(base.SetSystemString("Number", value))
				{
					OnPropertyChanged("Number");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				return base.GetSystemGuid("CostCenterId");
			}
			
			set
			{
				if(base.SetSystemGuid("CostCenterId", value))
				{
					OnPropertyChanged("CostCenterId");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CostCenter
		{
			get
			{
				return base.GetSystemString("CostCenter");
			}
			
			set
			{
				if(base.SetSystemString("CostCenter", value))
				{
					OnPropertyChanged("CostCenter");
				}
			}
		}		
		
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
				{
					OnPropertyChanged("MandatorId");
				}
			}
		}

		#region Foreign Key Lazy Loaders
		#endregion
		
		
		#region Many To Many
		#endregion

		
	
		override protected IMetadata Meta
		{
			// The collection and query classes use this same metadata, and SetProperty looks names
			// up in it by property name.
			get { return VWCategoryTransactionsMetadata.Meta(); }
		}
		
		
		
		/// <summary>
		/// Built on first access and kept in the query field. InitQuery runs on creation so the
		/// query's load callback is this entity's OnQueryLoaded and it can borrow the entity's
		/// connection.
		/// </summary>
		public VWCategoryTransactionsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWCategoryTransactionsQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		}

        #region Fluent Query Methods
        #endregion

		/// <summary>
		/// Replaces any cached query with the caller's, wires it through InitQuery, then loads
		/// through the Query getter, which now returns that same object. The argument must not be
		/// null, because InitQuery dereferences it. Returns whatever the query's Load reports.
		/// </summary>
		public  bool Load(VWCategoryTransactionsQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
			
			return (this.Query.Load());  		
		}
		
		protected void InitQuery(VWCategoryTransactionsQuery query)
		{
			// Loaded data is handed back through this entity's OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
					
			// A connection already set on the query is kept. The entity's connection is copied
			// only when the query has none and the entity has one.
			if(!query.es2.HasConnection && ((IEntity)this).Connection != null)
                query.es2.Connection = ((IEntity)this).Connection;								
		}

		#region Private Methods
		#endregion
		
		
		#region String Properties
		
		/// <summary>
		/// Text view over the typed properties. Every getter turns null into an empty string and
		/// otherwise formats with Convert.ToString, so a null column and an empty text column read
		/// the same. Guid and numeric setters clear the column for null or empty text. Plain string
		/// setters clear only for null and store an empty string as is.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVWCategoryTransactions entity)
			{
				this.entity = entity;
			}
			
			public System.String CategoryId				
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CategoryId;
					// Convert.ToString on a non-null Guid gives the hyphenated 32-digit form,
					// which the setter's Guid constructor accepts back.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.CategoryId = null;
						return;
					}
					else
					{
						// Other text must be a valid Guid format, or the Guid constructor throws
						// FormatException.
						entity.CategoryId = new System.Guid(value);
					}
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
					if(value == null)
					{
						entity.Name = null;
						return;
					}
					else
					{
						entity.Name = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String MainCategoryId				
			{
				get
				{
					System.Nullable<System.Guid> data = entity.MainCategoryId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.MainCategoryId = null;
						return;
					}
					else
					{
						entity.MainCategoryId = new System.Guid(value);
					}
				}
			}
			
			public System.String Type				
			{
				get
				{
					System.Nullable<System.Int16> data = entity.Type;
					// Formats the Int16 with Convert.ToString; the setter reads it back with
					// Convert.ToInt16.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.Type = null;
						return;
					}
					else
					{
						// Convert.ToInt16 throws FormatException for non-numeric text and
						// OverflowException outside -32768 to 32767, for example "40000".
						entity.Type = Convert.ToInt16(value);
					}
				}
			}
			
			public System.String MainName				
			{
				get
				{
					System.String data = entity.MainName;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
					{
						entity.MainName = null;
						return;
					}
					else
					{
						entity.MainName = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String Index				
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Index;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// The cast to a nullable int gives both branches of the conditional one type.
					// Null or empty text stores null. Other text goes through Convert.ToInt32,
					// which throws for non-numeric or out-of-range input.
					entity.Index = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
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
					entity.Flag = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : Convert.ToInt32(value);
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
					if(value == null)
					{
						entity.Comment = null;
						return;
					}
					else
					{
						entity.Comment = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String Amount				
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.Amount = null;
						return;
					}
					else
					{
						// Convert.ToDecimal parses with the current culture, so "12.5" and "12,5"
						// can be read differently depending on the thread's culture.
						entity.Amount = Convert.ToDecimal(value);
					}
				}
			}
			
			public System.String AccountTransactionId				
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountTransactionId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.AccountTransactionId = null;
						return;
					}
					else
					{
						entity.AccountTransactionId = new System.Guid(value);
					}
				}
			}
			
			public System.String BookingDate				
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.BookingDate;
					// The date is formatted with the current culture, so reading it back through
					// the setter depends on the same culture being in effect.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Only null clears the date here. An empty string reaches Convert.ToDateTime,
					// which throws FormatException for it.
					if(value == null)
					{
						entity.BookingDate = null;
						return;
					}
					else
					{
						entity.BookingDate = Convert.ToDateTime(value);
					}
				}
			}
			
			public System.String BookingText1				
			{
				get
				{
					System.String data = entity.BookingText1;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null)
					{
						entity.BookingText1 = null;
						return;
					}
					else
					{
						entity.BookingText1 = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String AccountId				
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.AccountId = null;
						return;
					}
					else
					{
						entity.AccountId = new System.Guid(value);
					}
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
					if(value == null)
					{
						entity.Number = null;
						return;
					}
					else
					{
						entity.Number = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String CostCenterId				
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CostCenterId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.CostCenterId = null;
						return;
					}
					else
					{
						entity.CostCenterId = new System.Guid(value);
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
					if(value == null)
					{
						entity.CostCenter = null;
						return;
					}
					else
					{
						entity.CostCenter = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String MandatorId				
			{
				get
				{
					System.Nullable<System.Int32> data = entity.MandatorId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
					{
						entity.MandatorId = null;
						return;
					}
					else
					{
						// Parsed the same way as Index, through Convert.ToInt32.
						entity.MandatorId = Convert.ToInt32(value);
					}
				}
			}

			/// <summary>
			/// Back reference to the owning entity. Each esStrings reads and writes that entity's
			/// columns directly and holds no values of its own.
			/// </summary>
			private esVWCategoryTransactions entity;
		}
		#endregion
		
		#region Filter Functions
		#endregion
		
		/// <summary>
		/// Not serialized, so after binary deserialization this is null and str() builds a fresh
		/// view over the restored entity.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings = null;
		
		/// <summary>
		/// Returns one cached esStrings per entity, created on the first call.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
				esstrings = new esStrings(this);				
			
			return esstrings;
		}

		
		/// <summary>
		/// Excluded from the data contract, so a deserialized entity has no query until the Query
		/// getter creates one.
		/// </summary>
		[IgnoreDataMember]
		private VWCategoryTransactionsQuery query;	

		#region ICloneable Members
	        /// <summary>
	        /// Applies each entry through SetProperty in the dictionary's enumeration order. Every
	        /// key must be a string, or the foreach cast throws InvalidCastException. An unknown
	        /// name ends the loop with SetProperty's exception, and entries applied before it stay
	        /// set.
	        /// </summary>
	        public override void SetProperties( System.Collections.IDictionary values)
	        {
	            foreach( string key in values.Keys )
	            {
	                SetProperty( key, values[ key ] );
	            }
	        }
			
	        public override void SetProperty( string name, object value)
	        {
	            // Names are matched by property name in the metadata first. Names found only as
	            // extra columns on the base go to SetColumn, and any other name throws.
	            if (this.Meta.Columns.FindByPropertyName(name) != null)
	            {
					// Null and string values are parsed through the esStrings setters. For
					// example, "Amount" with "12.5" becomes decimal 12.5 under a culture with a
					// dot separator, and "CategoryId" with "" clears the column.
					if (value == null || value is System.String)
					{
						switch (name)
						{
							case "CategoryId" : this.str().CategoryId = (System.String)value; break;
							case "Name" : this.str().Name = (System.String)value; break;
							case "MainCategoryId" : this.str().MainCategoryId = (System.String)value; break;
							case "Type" : this.str().Type = (System.String)value; break;
							case "MainName" : this.str().MainName = (System.String)value; break;
							case "Index" : this.str().Index = (System.String)value; break;
							case "Flag" : this.str().Flag = (System.String)value; break;
							case "Comment" : this.str().Comment = (System.String)value; break;
							case "Amount" : this.str().Amount = (System.String)value; break;
							case "AccountTransactionId" : this.str().AccountTransactionId = (System.String)value; break;
							case "BookingDate" : this.str().BookingDate = (System.String)value; break;
							case "BookingText1" : this.str().BookingText1 = (System.String)value; break;
							case "AccountId" : this.str().AccountId = (System.String)value; break;
							case "Number" : this.str().Number = (System.String)value; break;
							case "CostCenterId" : this.str().CostCenterId = (System.String)value; break;
							case "CostCenter" : this.str().CostCenter = (System.String)value; break;
							case "MandatorId" : this.str().MandatorId = (System.String)value; break;
							// A metadata column with no case here is left unchanged, without
							// error.
							default:
								break;
						}
					}
					else
					{
						// Only non-null, non-string values reach this switch. The null tests below
						// therefore never match, and string columns such as Name have no case here
						// and are ignored.
						switch (name)
						{
							case "CategoryId" : 
							
								if (value == null || value is System.Guid)
									this.CategoryId = (System.Nullable<System.Guid>)value;
								// This notification runs whether or not the value was assigned.
								// The typed setter may already have raised one, so a successful
								// set can notify twice.
								OnPropertyChanged("CategoryId");
								break;
							case "MainCategoryId" : 
							
								if (value == null || value is System.Guid)
									this.MainCategoryId = (System.Nullable<System.Guid>)value;
								OnPropertyChanged("MainCategoryId");
								break;
							case "Type" : 
							
								// A boxed Int32 such as 5 fails the Int16 test, so Type keeps its
								// old value while OnPropertyChanged below still runs.
								if (value == null || value is System.Int16)
									this.Type = (System.Nullable<System.Int16>)value;
								OnPropertyChanged("Type");
								break;
							case "Index" : 
							
								if (value == null || value is System.Int32)
									this.Index = (System.Nullable<System.Int32>)value;
								OnPropertyChanged("Index");
								break;
							case "Flag" : 
							
								if (value == null || value is System.Int32)
									this.Flag = (System.Nullable<System.Int32>)value;
								OnPropertyChanged("Flag");
								break;
							case "Amount" : 
							
								if (value == null || value is System.Decimal)
									this.Amount = (System.Nullable<System.Decimal>)value;
								OnPropertyChanged("Amount");
								break;
							case "AccountTransactionId" : 
							
								if (value == null || value is System.Guid)
									this.AccountTransactionId = (System.Nullable<System.Guid>)value;
								OnPropertyChanged("AccountTransactionId");
								break;
							case "BookingDate" : 
							
								if (value == null || value is System.DateTime)
									this.BookingDate = (System.Nullable<System.DateTime>)value;
								OnPropertyChanged("BookingDate");
								break;
							case "AccountId" : 
							
								if (value == null || value is System.Guid)
									this.AccountId = (System.Nullable<System.Guid>)value;
								OnPropertyChanged("AccountId");
								break;
							case "CostCenterId" : 
							
								if (value == null || value is System.Guid)
									this.CostCenterId = (System.Nullable<System.Guid>)value;
								OnPropertyChanged("CostCenterId");
								break;
							case "MandatorId" : 
							
								if (value == null || value is System.Int32)
									this.MandatorId = (System.Nullable<System.Int32>)value;
								OnPropertyChanged("MandatorId");
								break;
							default:
								break;
						}
					}
				}
				else if (base.ContainsColumn(name))
				{
					// The raw object is stored without any type conversion.
					base.SetColumn(name, value);
				}
				else
				{
					// Reached for a name that is neither a metadata property nor a column on the
					// row.
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
	        }
		
		#endregion
	}
}
