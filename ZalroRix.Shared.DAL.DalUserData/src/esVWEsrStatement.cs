/*
 * Defines the abstract base of an EntitySpaces entity for one row of statement data. Each typed
 * property reads and writes a named column through the esEntity base, and raises a change event
 * only when the base setter returns true. SetProperty takes a name and an untyped value and sends
 * it one of three ways: through the esStrings text view, which parses strings into the typed
 * properties; straight to a typed property; or, for names the metadata lacks, to the raw column
 * store. The Query property and Load share one query object, which InitQuery hooks to this
 * entity's load callback and connection before any load runs.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using System.Collections;
	using System.Collections.Generic;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;	
	

	[Serializable, DataContract]
	abstract public class esVWEsrStatement : esEntity
	{
		public esVWEsrStatement()
		{
		}
#region Properties		
	
		/// <summary>
		/// Every property below follows one pattern. The getter reads the column from the base
		/// store by its name string, and the setter raises OnPropertyChanged only when the base Set
		/// call returns true. EmitDefaultValue=false leaves null values out of DataContract output.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.Guid> EsrStatementId
		{
			get 
			{
				return base.GetSystemGuid("EsrStatementId");
			}
			
			set 
			{
				if(base.SetSystemGuid("EsrStatementId", value))
					OnPropertyChanged("EsrStatementId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.Guid> AccountId
		{
			get 
			{
				return base.GetSystemGuid("AccountId");
			}
			
			set 
			{
				if(base.SetSystemGuid("AccountId", value))
					OnPropertyChanged("AccountId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.Guid> EsrFileId
		{
			get 
			{
				return base.GetSystemGuid("EsrFileId");
			}
			
			set 
			{
				if(base.SetSystemGuid("EsrFileId", value))
					OnPropertyChanged("EsrFileId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String Type
		{
			get 
			{
				return base.GetSystemString("Type");
			}
			
			set 
			{
				if(base.SetSystemString("Type", value))
					OnPropertyChanged("Type");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String Description
		{
			get 
			{
				return base.GetSystemString("Description");
			}
			
			set 
			{
				if(base.SetSystemString("Description", value))
					OnPropertyChanged("Description");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String CustomerNo
		{
			get 
			{
				return base.GetSystemString("CustomerNo");
			}
			
			set 
			{
				if(base.SetSystemString("CustomerNo", value))
					OnPropertyChanged("CustomerNo");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String ReferenceNo
		{
			get 
			{
				return base.GetSystemString("ReferenceNo");
			}
			
			set 
			{
				if(base.SetSystemString("ReferenceNo", value))
					OnPropertyChanged("ReferenceNo");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String BesrId
		{
			get 
			{
				return base.GetSystemString("BesrId");
			}
			
			set 
			{
				if(base.SetSystemString("BesrId", value))
					OnPropertyChanged("BesrId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String Currency
		{
			get 
			{
				return base.GetSystemString("Currency");
			}
			
			set 
			{
				if(base.SetSystemString("Currency", value))
					OnPropertyChanged("Currency");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<decimal> Amount
		{
			get 
			{
				return base.GetSystemDecimal("Amount");
			}
			
			set 
			{
				if(base.SetSystemDecimal("Amount", value))
					OnPropertyChanged("Amount");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String TransactionId
		{
			get 
			{
				return base.GetSystemString("TransactionId");
			}
			
			set 
			{
				if(base.SetSystemString("TransactionId", value))
					OnPropertyChanged("TransactionId");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.DateTime> DatwelleTro
		{
			get 
			{
				return base.GetSystemDateTime("DatwelleTro");
			}
			
			set 
			{
				if(base.SetSystemDateTime("DatwelleTro", value))
					OnPropertyChanged("DatwelleTro");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.DateTime> DateProcessing
		{
			get 
			{
				return base.GetSystemDateTime("DateProcessing");
			}
			
			set 
			{
				if(base.SetSystemDateTime("DateProcessing", value))
					OnPropertyChanged("DateProcessing");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<System.DateTime> DateCrediting
		{
			get 
			{
				return base.GetSystemDateTime("DateCrediting");
			}
			
			set 
			{
				if(base.SetSystemDateTime("DateCrediting", value))
					OnPropertyChanged("DateCrediting");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String MicrofilmNo
		{
			get 
			{
				return base.GetSystemString("MicrofilmNo");
			}
			
			set 
			{
				if(base.SetSystemString("MicrofilmNo", value))
					OnPropertyChanged("MicrofilmNo");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<int> RejectCode
		{
			get 
			{
				return base.GetSystemInt32("RejectCode");
			}
			
			set 
			{
				if(base.SetSystemInt32("RejectCode", value))
					OnPropertyChanged("RejectCode");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public System.String CurrencyFees
		{
			get 
			{
				return base.GetSystemString("CurrencyFees");
			}
			
			set 
			{
				if(base.SetSystemString("CurrencyFees", value))
					OnPropertyChanged("CurrencyFees");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<decimal> FeesAmount
		{
			get 
			{
				return base.GetSystemDecimal("FeesAmount");
			}
			
			set 
			{
				if(base.SetSystemDecimal("FeesAmount", value))
					OnPropertyChanged("FeesAmount");
			}
		}
		
		/// <summary>
		/// This is the only column with no text property in esStrings, so SetProperty assigns it
		/// only when the value is a byte array.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]			
		virtual public byte[] OrigianlData
		{
			get 
			{
				return base.GetSystemByteArray("OrigianlData");
			}
			
			set 
			{
				if(base.SetSystemByteArray("OrigianlData", value))
					OnPropertyChanged("OrigianlData");
			}
		}
		
		[DataMember(EmitDefaultValue=false)]			
		virtual public Nullable<int> FileNumber
		{
			get 
			{
				return base.GetSystemInt32("FileNumber");
			}
			
			set 
			{
				if(base.SetSystemInt32("FileNumber", value))
					OnPropertyChanged("FileNumber");
			}
		}
		
		/// <summary>
		/// Applies each dictionary key through SetProperty in the dictionary's enumeration order.
		/// An unknown key throws from SetProperty, and keys already applied stay applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Chooses a path by name and by value type. Names found in the metadata go to a typed
		/// property, names this entity holds only as columns go to the raw store, and any other
		/// name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and text both go through the esStrings view, so null clears a column and
				// text is parsed. For example, name "RejectCode" with value "42" ends as
				// RejectCode = 42 through Convert.ToInt32.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property					
					switch (name)
					{						
						case "EsrStatementId" : this.str().EsrStatementId = (System.String)value;
							break;							
						case "AccountId" : this.str().AccountId = (System.String)value;
							break;							
						case "EsrFileId" : this.str().EsrFileId = (System.String)value;
							break;							
						case "Type" : this.str().Type = (System.String)value;
							break;							
						case "Description" : this.str().Description = (System.String)value;
							break;							
						case "CustomerNo" : this.str().CustomerNo = (System.String)value;
							break;							
						case "ReferenceNo" : this.str().ReferenceNo = (System.String)value;
							break;							
						case "BesrId" : this.str().BesrId = (System.String)value;
							break;							
						case "Currency" : this.str().Currency = (System.String)value;
							break;							
						case "Amount" : this.str().Amount = (System.String)value;
							break;							
						case "TransactionId" : this.str().TransactionId = (System.String)value;
							break;							
						case "DatwelleTro" : this.str().DatwelleTro = (System.String)value;
							break;							
						case "DateProcessing" : this.str().DateProcessing = (System.String)value;
							break;							
						case "DateCrediting" : this.str().DateCrediting = (System.String)value;
							break;							
						case "MicrofilmNo" : this.str().MicrofilmNo = (System.String)value;
							break;							
						case "RejectCode" : this.str().RejectCode = (System.String)value;
							break;							
						case "CurrencyFees" : this.str().CurrencyFees = (System.String)value;
							break;							
						case "FeesAmount" : this.str().FeesAmount = (System.String)value;
							break;							
						case "FileNumber" : this.str().FileNumber = (System.String)value;
							break;
						default:
							break;
					}
				}
				else
				{
					// Here the value is neither null nor a string, so only the non-text columns
					// have cases. A value of another type, such as an int for Amount, fails the
					// type test and leaves the column as it was.
					switch (name)
					{						
						case "EsrStatementId" :
							if (value == null || value is System.Guid)
								this.EsrStatementId = (Nullable<System.Guid>)value;
							OnPropertyChanged("EsrStatementId");
							break;						
						case "AccountId" :
							if (value == null || value is System.Guid)
								this.AccountId = (Nullable<System.Guid>)value;
							OnPropertyChanged("AccountId");
							break;						
						case "EsrFileId" :
							if (value == null || value is System.Guid)
								this.EsrFileId = (Nullable<System.Guid>)value;
							OnPropertyChanged("EsrFileId");
							break;						
						case "Amount" :
							if (value == null || value is decimal)
								this.Amount = (Nullable<decimal>)value;
							OnPropertyChanged("Amount");
							break;						
						case "DatwelleTro" :
							if (value == null || value is System.DateTime)
								this.DatwelleTro = (Nullable<System.DateTime>)value;
							OnPropertyChanged("DatwelleTro");
							break;						
						case "DateProcessing" :
							if (value == null || value is System.DateTime)
								this.DateProcessing = (Nullable<System.DateTime>)value;
							OnPropertyChanged("DateProcessing");
							break;						
						case "DateCrediting" :
							if (value == null || value is System.DateTime)
								this.DateCrediting = (Nullable<System.DateTime>)value;
							OnPropertyChanged("DateCrediting");
							break;						
						case "RejectCode" :
							if (value == null || value is int)
								this.RejectCode = (Nullable<int>)value;
							OnPropertyChanged("RejectCode");
							break;						
						case "FeesAmount" :
							if (value == null || value is decimal)
								this.FeesAmount = (Nullable<decimal>)value;
							OnPropertyChanged("FeesAmount");
							break;						
						case "OrigianlData" :
							if (value == null || value is Byte[])
								this.OrigianlData = (Byte[])value;
							OnPropertyChanged("OrigianlData");
							break;						
						case "FileNumber" :
							if (value == null || value is int)
								this.FileNumber = (Nullable<int>)value;
							OnPropertyChanged("FileNumber");
							break;
						default:
							break;						
					}
				}
			}
			else if (this.ContainsColumn(name))
			{
				base.SetColumn(name, value);
			}
			else
			{
				// A name that is neither a property nor a column raises a plain Exception that
				// carries the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
	
		/// <summary>
		/// Creates the text view on the first call and reuses it afterwards. The backing field is
		/// NonSerialized, so after deserialization it is null and the next call builds a new view
		/// over this entity.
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
		/// Text view of the entity. Getters turn null into an empty string. Setters turn null, and
		/// for the Guid and number columns an empty string, into a null column and parse any other
		/// text.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// The view keeps only a reference to the entity, so every get and set works on the
			/// entity's current column values.
			/// </summary>
			public esStrings(esVWEsrStatement entity)
			{
				this.entity = entity;
			}
			
	
			public System.String EsrStatementId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.EsrStatementId;
					// Nullable ToString gives the Guid's default hyphenated form. A null key reads
					// as an empty string, so a missing key and an empty one look the same here.
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Null or empty text clears the key; new Guid throws FormatException on other
					// text that is not a Guid.
					entity.EsrStatementId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String EsrFileId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.EsrFileId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.EsrFileId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String Type
			{
				get
				{
					System.String data = entity.Type;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Text passes through unchanged, so an empty string is stored as an empty
					// string, not as null.
					entity.Type = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.Description = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String CustomerNo
			{
				get
				{
					System.String data = entity.CustomerNo;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.CustomerNo = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String ReferenceNo
			{
				get
				{
					System.String data = entity.ReferenceNo;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.ReferenceNo = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String BesrId
			{
				get
				{
					System.String data = entity.BesrId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.BesrId = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String Currency
			{
				get
				{
					System.String data = entity.Currency;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.Currency = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String Amount
			{
				get
				{
					System.Nullable<decimal> data = entity.Amount;
					// ToString formats with the current culture, so 1234.5 reads as "1234,5" under
					// a culture whose decimal separator is a comma.
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Null or empty text clears the amount. Convert.ToDecimal parses with the
					// current culture, so text written under one culture may fail or change value
					// under another.
					entity.Amount = string.IsNullOrEmpty(value) ? (System.Nullable<decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
	
			public System.String TransactionId
			{
				get
				{
					System.String data = entity.TransactionId;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.TransactionId = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String DatwelleTro
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DatwelleTro;
					// Formats with the current culture's date and time pattern, which the matching
					// setter can read back under the same culture.
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Only null clears the date. Any other text, the empty string included, goes
					// to Convert.ToDateTime under the current culture, which throws
					// FormatException on text it cannot read.
					entity.DatwelleTro = value == null ? (System.Nullable<System.DateTime>)null : System.Convert.ToDateTime(value);
				}
			}
			
	
			public System.String DateProcessing
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateProcessing;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.DateProcessing = value == null ? (System.Nullable<System.DateTime>)null : System.Convert.ToDateTime(value);
				}
			}
			
	
			public System.String DateCrediting
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.DateCrediting;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.DateCrediting = value == null ? (System.Nullable<System.DateTime>)null : System.Convert.ToDateTime(value);
				}
			}
			
	
			public System.String MicrofilmNo
			{
				get
				{
					System.String data = entity.MicrofilmNo;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.MicrofilmNo = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String RejectCode
			{
				get
				{
					System.Nullable<int> data = entity.RejectCode;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Convert.ToInt32 throws FormatException for text such as "12a". It throws
					// OverflowException for "3000000000", which is above Int32.MaxValue
					// (2147483647).
					entity.RejectCode = string.IsNullOrEmpty(value) ? (System.Nullable<int>)null : System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String CurrencyFees
			{
				get
				{
					System.String data = entity.CurrencyFees;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					entity.CurrencyFees = value == null ? (System.String)null : value;
				}
			}
			
	
			public System.String FeesAmount
			{
				get
				{
					System.Nullable<decimal> data = entity.FeesAmount;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Follows the same rules as the Amount setter: null or empty text clears the
					// value, and other text is parsed with the current culture.
					entity.FeesAmount = string.IsNullOrEmpty(value) ? (System.Nullable<decimal>)null : System.Convert.ToDecimal(value);
				}
			}
			
	
			public System.String FileNumber
			{
				get
				{
					System.Nullable<int> data = entity.FileNumber;
					return data == null ? System.String.Empty : data.ToString();
				}
				
				set
				{
					// Follows the same rule as RejectCode: null or empty text clears the value,
					// and other text must parse and fit an Int32.
					entity.FileNumber = string.IsNullOrEmpty(value) ? (System.Nullable<int>)null : System.Convert.ToInt32(value);
				}
			}
			

			/// <summary>
			/// The entity this view reads and writes; it is set once in the constructor.
			/// </summary>
			private esVWEsrStatement entity;
		}
		#endregion
	
		#region Query Logic								
		/// <summary>
		/// SetProperty consults this metadata through FindByPropertyName. The collection class gets
		/// its metadata from the same VWEsrStatementMetadata.Meta call.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return VWEsrStatementMetadata.Meta(); }
		}
		
		/// <summary>
		/// Built on first access, hooked through InitQuery, then reused, so conditions added to it
		/// stay in place for later loads through this property.
		/// </summary>
		public VWEsrStatementQuery Query
		{
			get
			{
				if (this.query == null)
				{
				this.query = new VWEsrStatementQuery();
				this.InitQuery(this.query);
				}
																				
				return this.query;
			}
		}
		
		public bool Load(VWEsrStatementQuery query)
		{
			// The caller's query replaces any stored one before it is hooked, so the Query getter
			// returns it instead of building a new one. The result is whatever Load on that query
			// reports.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}	
		
		/// <summary>
		/// Routes loaded data back to this entity through OnQueryLoaded. The query gets this
		/// entity's connection only when it has none, so a connection the caller already set on the
		/// query is kept.
		/// </summary>
		protected void InitQuery(VWEsrStatementQuery query)
		{	
			query.OnLoadDelegate = this.OnQueryLoaded;	
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}	
		}	
		#endregion			
		
		/// <summary>
		/// Cache for the text view; it is excluded from serialization and rebuilt on demand by
		/// str().
		/// </summary>
		[NonSerialized]		
		private esVWEsrStatement.esStrings esstrings;
		
		/// <summary>
		/// The current query. It is left out of DataContract serialization, so a
		/// DataContract-deserialized entity builds a fresh one on its next Query access.
		/// </summary>
		[IgnoreDataMember]		
		private VWEsrStatementQuery query;
	}
}
