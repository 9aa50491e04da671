/*
 * Exposes one record's twenty columns as typed nullable properties that read and write the base
 * entity's column store by name, raising a change notification when the base setter reports a
 * change. SetProperty routes loosely typed input by name: strings and nulls go through the
 * esStrings wrapper, which parses them into the typed properties, and other values are assigned
 * directly when their runtime type matches. The entity keeps one lazily built query that is wired
 * to its load callback and connection before use, and Load lets a caller substitute a query of its
 * own.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Both binary and data contract serialization are supported; each cached helper below is
	/// excluded from one of the two and is rebuilt on demand when it comes back null.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esVWCategoryRoule : esEntity
	{			
		/// <summary>
		/// Binary serialization skips this wrapper, so after deserialization it is null and str()
		/// builds a new one.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Created on first use of Query or replaced by Load; data contract serialization skips it,
		/// so after such a round trip the Query getter builds a fresh one.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
		private VWCategoryRouleQuery query;
		
		public esVWCategoryRoule()
		{
		}
	
		#region "Properties"
		
		/// <summary>
		/// EmitDefaultValue=false makes a data contract serializer omit this member when it is null
		/// instead of writing it as nil; every property below carries the same setting.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> CategoryRouleId
		{
			get
			{
				return base.GetSystemGuid("CategoryRouleId");
			}
			
			set
			{
				// OnPropertyChanged is raised only when the base setter returns true; every
				// property in this region follows the same pattern under its own column name.
				if(base.SetSystemGuid("CategoryRouleId", value))
				{
					OnPropertyChanged("CategoryRouleId");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> AccountId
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				return base.GetSystemGuid("CategoryId");
			}
			
			set
			{
				if(base.SetSystemGuid("CategoryId", value))
				{
					OnPropertyChanged("CategoryId");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> CostCenterId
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<bool> RouleStatus
		{
			get
			{
				return base.GetSystemBoolean("RouleStatus");
			}
			
			set
			{
				if(base.SetSystemBoolean("RouleStatus", value))
				{
					OnPropertyChanged("RouleStatus");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<int> RouleIndex
		{
			get
			{
				return base.GetSystemInt32("RouleIndex");
			}
			
			set
			{
				if(base.SetSystemInt32("RouleIndex", value))
				{
					OnPropertyChanged("RouleIndex");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String RouleName
		{
			get
			{
				return base.GetSystemString("RouleName");
			}
			
			set
			{
				if(base.SetSystemString("RouleName", value))
				{
					OnPropertyChanged("RouleName");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<decimal> Amount1
		{
			get
			{
				return base.GetSystemDecimal("Amount1");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount1", value))
				{
					OnPropertyChanged("Amount1");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<decimal> Amount2
		{
			get
			{
				return base.GetSystemDecimal("Amount2");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount2", value))
				{
					OnPropertyChanged("Amount2");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<bool> PositiveAmount
		{
			get
			{
				return base.GetSystemBoolean("PositiveAmount");
			}
			
			set
			{
				if(base.SetSystemBoolean("PositiveAmount", value))
				{
					OnPropertyChanged("PositiveAmount");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String BookingText
		{
			get
			{
				return base.GetSystemString("BookingText");
			}
			
			set
			{
				if(base.SetSystemString("BookingText", value))
				{
					OnPropertyChanged("BookingText");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<bool> UseAnd
		{
			get
			{
				return base.GetSystemBoolean("UseAnd");
			}
			
			set
			{
				if(base.SetSystemBoolean("UseAnd", value))
				{
					OnPropertyChanged("UseAnd");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String Comment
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String Number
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<int> AccountType
		{
			get
			{
				return base.GetSystemInt32("AccountType");
			}
			
			set
			{
				if(base.SetSystemInt32("AccountType", value))
				{
					OnPropertyChanged("AccountType");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String Name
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String MainName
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
		/// <summary>
		/// Type is held as a 16-bit integer, unlike the 32-bit RouleIndex, AccountType and
		/// MandatorId, so its values run from -32768 to 32767.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int16> Type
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
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.String CostCenterName
		{
			get
			{
				return base.GetSystemString("CostCenterName");
			}
			
			set
			{
				if(base.SetSystemString("CostCenterName", value))
				{
					OnPropertyChanged("CostCenterName");
				}
			}
		}
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<int> MandatorId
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
		
		#endregion
		
		#region "esDataRequest Members"
		
		/// <summary>
		/// Applies each dictionary entry through SetProperty in the dictionary's enumeration order.
		/// Keys are cast to string, so a non-string key throws InvalidCastException. An unknown
		/// name throws partway through, and the entries applied before it stay set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Dispatches by name and by value: text and null go to the string converters, and other
		/// values are assigned to the typed property only when their runtime type matches.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// A name the metadata does not find as a property falls back to a raw column of that
			// name when the entity holds one, and otherwise throws; such a column bypasses both
			// switches below.
			if(this.Meta.Columns.FindByPropertyName(name) == null)
			{
				if (this.ContainsColumn(name))
					this.SetColumn(name, value);
				else
					throw new Exception("SetProperty Error: '" + name + "' not found");
			}
			else if (value == null || value is System.String)
			{				
				// Null also lands here, so each converter below sees a null string and turns
				// it into a null value.
				switch (name)
				{
					case "CategoryRouleId": this.str().CategoryRouleId = (string)value; break;							
					case "AccountId": this.str().AccountId = (string)value; break;							
					case "CategoryId": this.str().CategoryId = (string)value; break;							
					case "CostCenterId": this.str().CostCenterId = (string)value; break;							
					case "RouleStatus": this.str().RouleStatus = (string)value; break;							
					// For example, SetProperty("RouleIndex", "7") arrives here and stores 7
					// through str().RouleIndex, while "" clears the index to null.
					case "RouleIndex": this.str().RouleIndex = (string)value; break;							
					case "RouleName": this.str().RouleName = (string)value; break;							
					case "Amount1": this.str().Amount1 = (string)value; break;							
					case "Amount2": this.str().Amount2 = (string)value; break;							
					case "PositiveAmount": this.str().PositiveAmount = (string)value; break;							
					case "BookingText": this.str().BookingText = (string)value; break;							
					case "UseAnd": this.str().UseAnd = (string)value; break;							
					case "Comment": this.str().Comment = (string)value; break;							
					case "Number": this.str().Number = (string)value; break;							
					case "AccountType": this.str().AccountType = (string)value; break;							
					case "Name": this.str().Name = (string)value; break;							
					case "MainName": this.str().MainName = (string)value; break;							
					case "Type": this.str().Type = (string)value; break;							
					case "CostCenterName": this.str().CostCenterName = (string)value; break;							
					case "MandatorId": this.str().MandatorId = (string)value; break;
				}
			}
			else
			{				
				// Only a non-null, non-string value reaches this switch. Each case assigns only
				// when the boxed value's runtime type is exactly the column's type, so a boxed
				// long 7 for RouleIndex fails the Int32 test and is not stored. String-typed
				// columns have no case here because string input always takes the branch above.
				switch (name)
				{
					case "CategoryRouleId": if(value == null || value is System.Guid) CategoryRouleId = (System.Nullable<System.Guid>)value; OnPropertyChanged("CategoryRouleId"); break;							
					case "AccountId": if(value == null || value is System.Guid) AccountId = (System.Nullable<System.Guid>)value; OnPropertyChanged("AccountId"); break;							
					case "CategoryId": if(value == null || value is System.Guid) CategoryId = (System.Nullable<System.Guid>)value; OnPropertyChanged("CategoryId"); break;							
					case "CostCenterId": if(value == null || value is System.Guid) CostCenterId = (System.Nullable<System.Guid>)value; OnPropertyChanged("CostCenterId"); break;							
					case "RouleStatus": if(value == null || value is System.Boolean) RouleStatus = (System.Nullable<System.Boolean>)value; OnPropertyChanged("RouleStatus"); break;							
					case "RouleIndex": if(value == null || value is System.Int32) RouleIndex = (System.Nullable<System.Int32>)value; OnPropertyChanged("RouleIndex"); break;							
					case "Amount1": if(value == null || value is System.Decimal) Amount1 = (System.Nullable<System.Decimal>)value; OnPropertyChanged("Amount1"); break;							
					case "Amount2": if(value == null || value is System.Decimal) Amount2 = (System.Nullable<System.Decimal>)value; OnPropertyChanged("Amount2"); break;							
					case "PositiveAmount": if(value == null || value is System.Boolean) PositiveAmount = (System.Nullable<System.Boolean>)value; OnPropertyChanged("PositiveAmount"); break;							
					case "UseAnd": if(value == null || value is System.Boolean) UseAnd = (System.Nullable<System.Boolean>)value; OnPropertyChanged("UseAnd"); break;							
					case "AccountType": if(value == null || value is System.Int32) AccountType = (System.Nullable<System.Int32>)value; OnPropertyChanged("AccountType"); break;							
					// Only a boxed Int16 passes here; a plain int such as 5 is boxed as Int32 and
					// is not stored, whereas the string "5" sent through the branch above is
					// parsed and stored.
					case "Type": if(value == null || value is System.Int16) Type = (System.Nullable<System.Int16>)value; OnPropertyChanged("Type"); break;							
					case "MandatorId": if(value == null || value is System.Int32) MandatorId = (System.Nullable<System.Int32>)value; OnPropertyChanged("MandatorId"); break;
				}
			}
		}
		#endregion

		#region "Typed Column Strings"
			
		/// <summary>
		/// Returns the one string wrapper for this entity, built on the first call and reused
		/// afterwards, so every caller shares the same instance.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}
		#endregion
		
		#region "Metadata"
		
		override protected IMetadata Meta
		{
			get
			{
				// The entity and its collection both take metadata from
				// VWCategoryRouleMetadata.Meta(); SetProperty uses its Columns to decide which
				// names are known properties.
				return VWCategoryRouleMetadata.Meta();
			}
		}
		
		#endregion
		
		#region "Query Logic"		
		
		/// <summary>
		/// Creates the query on first access and wires it through InitQuery before handing it out,
		/// so callers always get a query hooked to this entity.
		/// </summary>
		public VWCategoryRouleQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWCategoryRouleQuery();
					this.InitQuery(query);						
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// The caller's query is stored before it is wired, so the Query getter below returns that
		/// same query rather than building a new one; the result is whatever that query's Load
		/// reports.
		/// </summary>
		public bool Load(VWCategoryRouleQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Points the query's load callback at this entity's OnQueryLoaded and lends it the
		/// entity's connection; a connection already set on the query is kept.
		/// </summary>
		protected void InitQuery(VWCategoryRouleQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}		
		}
		#endregion

		#region Named Properties	
		/// <summary>
		/// Text view of one entity: each getter formats the typed value, giving String.Empty for a
		/// null number, flag or Guid, and each setter parses text back and assigns it through the
		/// entity's typed property, so the entity's change handling still applies.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings (esVWCategoryRoule entity)
			{
				this.entity = entity;
			}	
			public System.String CategoryRouleId
			{
				get
				{					
					System.Nullable<System.Guid> data = entity.CategoryRouleId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// A null string clears the key. new Guid throws FormatException for
					// malformed text.
					entity.CategoryRouleId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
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
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
			
			public System.String CategoryId
			{
				get
				{					
					System.Nullable<System.Guid> data = entity.CategoryId;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.CategoryId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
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
					// As with the other Guid columns, a null string clears the cost centre.
					entity.CostCenterId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Nullable<System.Guid>(new System.Guid(value));
				}
			}
			
			public System.String RouleStatus
			{
				get
				{					
					System.Nullable<System.Boolean> data = entity.RouleStatus;
					// Formats the flag as "True" or "False", which the setter below parses back.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// Convert.ToBoolean accepts only "True" or "False", case-insensitive. A null
					// string clears the flag.
					entity.RouleStatus = value == null ? (System.Nullable<System.Boolean>)null : new System.Nullable<System.Boolean>(System.Convert.ToBoolean(value));
				}
			}
			
			public System.String RouleIndex
			{
				get
				{					
					System.Nullable<System.Int32> data = entity.RouleIndex;
					// For example, 7 reads as "7" and null as String.Empty.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// A null string clears the index. Non-numeric text throws FormatException.
					entity.RouleIndex = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String RouleName
			{
				get
				{					
					System.String data = entity.RouleName;
					// Convert.ToString of a string returns it unchanged, so a null RouleName comes
					// back as null here, unlike the other text columns, which map null to
					// String.Empty.
					return System.Convert.ToString(data);
				}
				
				set
				{	
					// Text passes straight through, so "" is stored as an empty string rather than
					// cleared to null, unlike the numeric and Guid columns.
					entity.RouleName = System.Convert.ToString(value);
				}
			}
			
			public System.String Amount1
			{
				get
				{					
					System.Nullable<System.Decimal> data = entity.Amount1;
					// Formatting follows the current culture, so 12.5 reads as "12,5" under de-DE.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// Parsing also follows the current culture, so text round-trips only under the
					// same culture: "12,50" gives 12.50 under de-DE but 1250 under en-US, where
					// the comma is a group separator.
					entity.Amount1 = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : new System.Nullable<System.Decimal>(System.Convert.ToDecimal(value));
				}
			}
			
			public System.String Amount2
			{
				get
				{					
					System.Nullable<System.Decimal> data = entity.Amount2;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.Amount2 = string.IsNullOrEmpty(value) ? (System.Nullable<System.Decimal>)null : new System.Nullable<System.Decimal>(System.Convert.ToDecimal(value));
				}
			}
			
			public System.String PositiveAmount
			{
				get
				{					
					System.Nullable<System.Boolean> data = entity.PositiveAmount;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// Only null clears the flag; the empty string is passed to Convert.ToBoolean
					// and throws FormatException, unlike the numeric and Guid setters, which treat
					// "" as null.
					entity.PositiveAmount = value == null ? (System.Nullable<System.Boolean>)null : new System.Nullable<System.Boolean>(System.Convert.ToBoolean(value));
				}
			}
			
			public System.String BookingText
			{
				get
				{					
					System.String data = entity.BookingText;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.BookingText = System.Convert.ToString(value);
				}
			}
			
			public System.String UseAnd
			{
				get
				{					
					System.Nullable<System.Boolean> data = entity.UseAnd;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.UseAnd = value == null ? (System.Nullable<System.Boolean>)null : new System.Nullable<System.Boolean>(System.Convert.ToBoolean(value));
				}
			}
			
			public System.String Comment
			{
				get
				{					
					System.String data = entity.Comment;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.Comment = System.Convert.ToString(value);
				}
			}
			
			public System.String Number
			{
				get
				{					
					System.String data = entity.Number;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.Number = System.Convert.ToString(value);
				}
			}
			
			public System.String AccountType
			{
				get
				{					
					System.Nullable<System.Int32> data = entity.AccountType;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// "" and null clear the column, while "3000000000" exceeds the Int32 range and
					// throws OverflowException.
					entity.AccountType = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			
			public System.String Name
			{
				get
				{					
					System.String data = entity.Name;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.Name = System.Convert.ToString(value);
				}
			}
			
			public System.String MainName
			{
				get
				{					
					System.String data = entity.MainName;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.MainName = System.Convert.ToString(value);
				}
			}
			
			public System.String Type
			{
				get
				{					
					System.Nullable<System.Int16> data = entity.Type;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					// "-5" stores -5, while "40000" exceeds Int16's maximum of 32767 and throws
					// OverflowException.
					entity.Type = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int16>)null : new System.Nullable<System.Int16>(System.Convert.ToInt16(value));
				}
			}
			
			public System.String CostCenterName
			{
				get
				{					
					System.String data = entity.CostCenterName;
					return data == null ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{	
					entity.CostCenterName = System.Convert.ToString(value);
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
					// A null string clears the column.
					entity.MandatorId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
				}
			}
			

			/// <summary>
			/// The entity this wrapper reads and writes; it is set once by the constructor, and
			/// str() passes the owning entity, so each entity has its own wrapper.
			/// </summary>
			private esVWCategoryRoule entity;
		}
		#endregion
	}
}
