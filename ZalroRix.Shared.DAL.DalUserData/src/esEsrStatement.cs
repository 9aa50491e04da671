/*
 * Maps one row of the EsrStatement table to an EntitySpaces entity. Each column is a typed
 * nullable property that reads and writes through the base class's column accessors and raises a
 * change notification only when the base setter returns true. A row is loaded by primary key
 * either through a dynamic query or through the configured stored procedure, depending on the
 * access type. SetProperty assigns columns by name, sending strings and null through the nested
 * esStrings wrapper, which parses text into the column's type. Query and Load share one cached
 * query object, which InitQuery wires to this entity's load callback and connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Declared abstract, so callers work with a derived type. The two protected internal fields
	/// cache the related Account and EsrFile objects, and the foreign-key setters clear them.
	/// </summary>
	[System.Serializable]
	[System.Runtime.Serialization.DataContract]
	abstract public class esEsrStatement : esEntity
	{

		[System.CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;
		[System.CLSCompliant(false)]
		protected internal EsrFile _UpToEsrFileByEsrFileId;
		/// <summary>
		/// Created lazily by str(). Because it is NonSerialized, it is null after deserialization
		/// and str() builds a new wrapper on first use.
		/// </summary>
		[System.NonSerialized]
		private esEsrStatement.esStrings esstrings;
	/// <summary>
	/// Cached query shared by Query and Load. It is excluded from data-contract serialization, so a
	/// deserialized entity starts with none and Query creates a fresh one.
	/// </summary>
	[System.Runtime.Serialization.IgnoreDataMember]
		private EsrStatementQuery query;

		public esEsrStatement()
		{
		}

	/// <summary>
	/// Reads the access type from the entity's own connection: DynamicSQL builds a query, and any
	/// other access type calls the stored procedure. Returns whatever the chosen path returns.
	/// </summary>
	public virtual bool LoadByPrimaryKey(System.Guid esrStatementId)
    { 
	if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			return LoadByPrimaryKeyDynamic(esrStatementId); 
		else
			return LoadByPrimaryKeyStoredProcedure(esrStatementId);
    }

	/// <summary>
	/// Works like the one-argument overload, but the caller chooses the access type instead of
	/// reading it from the connection. For example, it can force DynamicSQL on a connection set up
	/// for stored procedures.
	/// </summary>
	public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid esrStatementId)
    { 
		// Use the sqlAccessType
		if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			return LoadByPrimaryKeyDynamic(esrStatementId); 
		else
			return LoadByPrimaryKeyStoredProcedure(esrStatementId);
	}

	private bool LoadByPrimaryKeyDynamic(System.Guid esrStatementId)
    {
	   // A new query is built each time instead of reusing Query. Load(query) then replaces the
	   // cached query with it, so any conditions previously added to Query are dropped.
	   EsrStatementQuery query = new EsrStatementQuery();
	   query.Where(query.EsrStatementId == esrStatementId);
        return Load(query);
	}

    private bool LoadByPrimaryKeyStoredProcedure(System.Guid esrStatementId)
    {
        esParameters parms = new esParameters();
        // The parameter name must match the stored procedure's parameter. The procedure name comes
        // from es.spLoadByPrimaryKey.
        parms.Add("EsrStatementId", esrStatementId);
        return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
    }

	/// <summary>
	/// Each column property below reads through the base getter by column name and writes through
	/// the matching base setter. OnPropertyChanged fires only when that setter returns true, and
	/// assignments made through SetProperty or esStrings go through the same check.
	/// </summary>
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.Guid> EsrStatementId
	{
		get
		{
			return base.GetSystemGuid("EsrStatementId");
		}
		set
		{
			if(base.SetSystemGuid("EsrStatementId", value))
			{
				OnPropertyChanged("EsrStatementId");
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
				// A new key no longer matches the cached Account, so the field is cleared. A
				// change is raised for the navigation property before the key's own notification.
				this._UpToAccountByAccountId = null;
				this.OnPropertyChanged("UpToAccountByAccountId");
				OnPropertyChanged("AccountId");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.Guid> EsrFileId
	{
		get
		{
			return base.GetSystemGuid("EsrFileId");
		}
		set
		{
			if(base.SetSystemGuid("EsrFileId", value))
			{
				// Follows the same rule as AccountId: the cached EsrFile no longer matches the
				// key, so it is dropped and its navigation property is reported as changed.
				this._UpToEsrFileByEsrFileId = null;
				this.OnPropertyChanged("UpToEsrFileByEsrFileId");
				OnPropertyChanged("EsrFileId");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String Type
	{
		get
		{
			return base.GetSystemString("Type");
		}
		set
		{
			if(base.SetSystemString("Type", value))
			{
				OnPropertyChanged("Type");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String Description
	{
		get
		{
			return base.GetSystemString("Description");
		}
		set
		{
			if(base.SetSystemString("Description", value))
			{
				OnPropertyChanged("Description");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String CustomerNo
	{
		get
		{
			return base.GetSystemString("CustomerNo");
		}
		set
		{
			if(base.SetSystemString("CustomerNo", value))
			{
				OnPropertyChanged("CustomerNo");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String ReferenceNo
	{
		get
		{
			return base.GetSystemString("ReferenceNo");
		}
		set
		{
			if(base.SetSystemString("ReferenceNo", value))
			{
				OnPropertyChanged("ReferenceNo");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String BesrId
	{
		get
		{
			return base.GetSystemString("BesrId");
		}
		set
		{
			if(base.SetSystemString("BesrId", value))
			{
				OnPropertyChanged("BesrId");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String Currency
	{
		get
		{
			return base.GetSystemString("Currency");
		}
		set
		{
			if(base.SetSystemString("Currency", value))
			{
				OnPropertyChanged("Currency");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.Decimal> Amount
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
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String TransactionId
	{
		get
		{
			return base.GetSystemString("TransactionId");
		}
		set
		{
			if(base.SetSystemString("TransactionId", value))
			{
				OnPropertyChanged("TransactionId");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.DateTime> DatwelleTro
	{
		get
		{
			return base.GetSystemDateTime("DatwelleTro");
		}
		set
		{
			if(base.SetSystemDateTime("DatwelleTro", value))
			{
				OnPropertyChanged("DatwelleTro");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.DateTime> DateProcessing
	{
		get
		{
			return base.GetSystemDateTime("DateProcessing");
		}
		set
		{
			if(base.SetSystemDateTime("DateProcessing", value))
			{
				OnPropertyChanged("DateProcessing");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.DateTime> DateCrediting
	{
		get
		{
			return base.GetSystemDateTime("DateCrediting");
		}
		set
		{
			if(base.SetSystemDateTime("DateCrediting", value))
			{
				OnPropertyChanged("DateCrediting");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String MicrofilmNo
	{
		get
		{
			return base.GetSystemString("MicrofilmNo");
		}
		set
		{
			if(base.SetSystemString("MicrofilmNo", value))
			{
				OnPropertyChanged("MicrofilmNo");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.Int32> RejectCode
	{
		get
		{
			return base.GetSystemInt32("RejectCode");
		}
		set
		{
			if(base.SetSystemInt32("RejectCode", value))
			{
				OnPropertyChanged("RejectCode");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.String CurrencyFees
	{
		get
		{
			return base.GetSystemString("CurrencyFees");
		}
		set
		{
			if(base.SetSystemString("CurrencyFees", value))
			{
				OnPropertyChanged("CurrencyFees");
			}
		}
	}
	
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Nullable<System.Decimal> FeesAmount
	{
		get
		{
			return base.GetSystemDecimal("FeesAmount");
		}
		set
		{
			if(base.SetSystemDecimal("FeesAmount", value))
			{
				OnPropertyChanged("FeesAmount");
			}
		}
	}
	
	/// <summary>
	/// Binary column with no text form in esStrings. Through SetProperty only a byte array reaches
	/// it, because null and strings take the text branch, which has no case for this column.
	/// </summary>
	[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
	virtual public System.Byte[] OrigianlData
	{
		get
		{
			return base.GetSystemByteArray("OrigianlData");
		}
		set
		{
			if(base.SetSystemByteArray("OrigianlData", value))
			{
				OnPropertyChanged("OrigianlData");
			}
		}
	}
	

    /// <summary>
    /// Applies each key/value pair in dictionary order through SetProperty. An unknown key throws
    /// partway through and leaves the assignments already made in place.
    /// </summary>
    public override void SetProperties(IDictionary values)
    {
        foreach (string propertyName in values.Keys)
        {
            this.SetProperty(propertyName, values[propertyName]);
        }
    }

	
	/// <summary>
	/// Resolves name in three tiers: first a property mapped in metadata, then a column the entity
	/// holds without a property, and otherwise an exception. For mapped names, the value's runtime
	/// type chooses between the text switch and the typed switch.
	/// </summary>
	public override void SetProperty(string name, object value)
	{	
		if (this.Meta.Columns.FindByPropertyName(name) != null)
		{
			// Null also takes this branch, so clearing a column by name goes through esStrings.
			// For example, SetProperty("Amount", "12.50") becomes str().Amount = "12.50", parsed
			// by Convert.ToDecimal in the current culture, and SetProperty("Amount", null) sets
			// Amount to null.
			if (value == null || value is System.String)
			{
				switch(name)
				{
				
					case "EsrStatementId": this.str().EsrStatementId = (string)value;
						break;
						
					case "AccountId": this.str().AccountId = (string)value;
						break;
						
					case "EsrFileId": this.str().EsrFileId = (string)value;
						break;
						
					case "Type": this.str().Type = (string)value;
						break;
						
					case "Description": this.str().Description = (string)value;
						break;
						
					case "CustomerNo": this.str().CustomerNo = (string)value;
						break;
						
					case "ReferenceNo": this.str().ReferenceNo = (string)value;
						break;
						
					case "BesrId": this.str().BesrId = (string)value;
						break;
						
					case "Currency": this.str().Currency = (string)value;
						break;
						
					case "Amount": this.str().Amount = (string)value;
						break;
						
					case "TransactionId": this.str().TransactionId = (string)value;
						break;
						
					case "DatwelleTro": this.str().DatwelleTro = (string)value;
						break;
						
					case "DateProcessing": this.str().DateProcessing = (string)value;
						break;
						
					case "DateCrediting": this.str().DateCrediting = (string)value;
						break;
						
					case "MicrofilmNo": this.str().MicrofilmNo = (string)value;
						break;
						
					case "RejectCode": this.str().RejectCode = (string)value;
						break;
						
					case "CurrencyFees": this.str().CurrencyFees = (string)value;
						break;
						
					case "FeesAmount": this.str().FeesAmount = (string)value;
						break;
						
					// OrigianlData has no text case, so a null or string value for it lands here
					// and changes nothing.
					default:
						break;
				}
			}
			else
			{
				// Only non-null, non-string values reach here. String-typed columns such as Type
				// have no case, so a non-string value for them is ignored.
				switch(name)
				{
				
					// When the value's type does not match, the assignment is skipped but
					// OnPropertyChanged still fires. A matching value can raise the notification
					// twice: once from the property setter and once here.
					case "EsrStatementId": if (value == null || value is System.Guid)
							this.EsrStatementId = (System.Nullable<System.Guid>) value;
						OnPropertyChanged("EsrStatementId");
						break;
						
					case "AccountId": if (value == null || value is System.Guid)
							this.AccountId = (System.Nullable<System.Guid>) value;
						OnPropertyChanged("AccountId");
						break;
						
					case "EsrFileId": if (value == null || value is System.Guid)
							this.EsrFileId = (System.Nullable<System.Guid>) value;
						OnPropertyChanged("EsrFileId");
						break;
						
					case "Amount": if (value == null || value is System.Decimal)
							this.Amount = (System.Nullable<System.Decimal>) value;
						OnPropertyChanged("Amount");
						break;
						
					case "DatwelleTro": if (value == null || value is System.DateTime)
							this.DatwelleTro = (System.Nullable<System.DateTime>) value;
						OnPropertyChanged("DatwelleTro");
						break;
						
					case "DateProcessing": if (value == null || value is System.DateTime)
							this.DateProcessing = (System.Nullable<System.DateTime>) value;
						OnPropertyChanged("DateProcessing");
						break;
						
					case "DateCrediting": if (value == null || value is System.DateTime)
							this.DateCrediting = (System.Nullable<System.DateTime>) value;
						OnPropertyChanged("DateCrediting");
						break;
						
					case "RejectCode": if (value == null || value is System.Int32)
							this.RejectCode = (System.Nullable<System.Int32>) value;
						OnPropertyChanged("RejectCode");
						break;
						
					case "FeesAmount": if (value == null || value is System.Decimal)
							this.FeesAmount = (System.Nullable<System.Decimal>) value;
						OnPropertyChanged("FeesAmount");
						break;
						
					case "OrigianlData": if (value == null || value is System.Byte[])
							this.OrigianlData = (System.Byte[]) value;
						OnPropertyChanged("OrigianlData");
						break;
						

					default:
						break;
				}
			}
		}
		else if (this.ContainsColumn(name))
		{
			// Covers columns present in this entity's data that have no generated property. The
			// value is handed to SetColumn unchanged.
			this.SetColumn(name, value);
		}
		else
		{
			// Reached, for example, by SetProperty("Foo", 1) when the name is neither mapped in
			// metadata nor a column the entity holds.
			throw new Exception("SetProperty Error: '" + name + "' not found");
		}
	}
	

	/// <summary>
	/// Column metadata comes from the shared EsrStatementMetadata. SetProperty consults it to
	/// decide whether a name is a mapped property.
	/// </summary>
	protected override IMetadata Meta
	{
		get
		{
			return EsrStatementMetadata.Meta();
		}
	}	
	
	
	/// <summary>
	/// Returns one wrapper per entity, created on the first call and reused afterwards. The wrapper
	/// reads and writes this entity's current property values each time.
	/// </summary>
	public esStrings str()
	{
		if (esstrings == null)
		{
			esstrings = new esStrings(this);
		}
		
		return esstrings;
	}	
	
	
	#region Query Logic
	
	/// <summary>
	/// Creates and wires the query on first access. Callers can add conditions to it and then load
	/// through it.
	/// </summary>
	public EsrStatementQuery Query
	{
		get
		{
			if(this.query == null) 
			{
				this.query = new EsrStatementQuery();
				InitQuery(this.query);
			}
					
			return this.query;
		}
	}	

	/// <summary>
	/// Replaces the cached query with the caller's, wires it to this entity, then loads through
	/// Query, which returns the object just stored. Returns that query's Load result.
	/// </summary>
	public bool Load(EsrStatementQuery query)
    {
		this.query = query;
		InitQuery(this.query);
		
        return this.Query.Load();
    }

	protected void InitQuery(EsrStatementQuery query)
	{
		// Points the query's load callback at this entity's OnQueryLoaded, replacing any callback
		// set earlier.
		query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);

		// A connection already set on the query is kept. Only a query without one borrows this
		// entity's connection.
		if(!query.es2.HasConnection)
		{
			query.es2.Connection = ((IEntity)this).Connection;
		}
	}

	#endregion
	
	/// <summary>
	/// Getters return an empty string for null, so an empty string cannot be told apart from a
	/// missing value; setters map null, and for the Guid and number columns an empty string, back
	/// to null and parse other text.
	/// </summary>
	public sealed class esStrings
	{
		/// <summary>
		/// Keeps the entity passed in and works on it directly. Setters write through the entity's
		/// typed properties, so change notifications and the clearing of cached related objects
		/// still apply.
		/// </summary>
		public esStrings(esEsrStatement entity)
		{
			this.entity = entity;
		}	
		public System.String EsrStatementId
		{
			get
			{
				System.Guid? data = entity.EsrStatementId;
				// Convert.ToString on a Guid gives the hyphenated form, with hex digits grouped
				// 8-4-4-4-12.
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				// Text that is not a valid Guid makes the Guid constructor throw FormatException
				// before any assignment, so the value stays unchanged.
				entity.EsrStatementId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
			}
		}
		
		public System.String AccountId
		{
			get
			{
				System.Guid? data = entity.AccountId;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				// Goes through entity.AccountId, so parsing a new key also clears the cached
				// Account.
				entity.AccountId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
			}
		}
		
		public System.String EsrFileId
		{
			get
			{
				System.Guid? data = entity.EsrFileId;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.EsrFileId = string.IsNullOrEmpty(value) ? (System.Guid?)null : new System.Guid(value);
			}
		}
		
		public System.String Type
		{
			get
			{
				System.String data = entity.Type;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				// Text columns pass the string through. An empty string stays empty instead of
				// becoming null, unlike the Guid and number setters.
				entity.Type = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String Description
		{
			get
			{
				System.String data = entity.Description;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.Description = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String CustomerNo
		{
			get
			{
				System.String data = entity.CustomerNo;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.CustomerNo = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String ReferenceNo
		{
			get
			{
				System.String data = entity.ReferenceNo;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.ReferenceNo = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String BesrId
		{
			get
			{
				System.String data = entity.BesrId;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.BesrId = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String Currency
		{
			get
			{
				System.String data = entity.Currency;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.Currency = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String Amount
		{
			get
			{
				System.Decimal? data = entity.Amount;
				// Convert.ToString formats the decimal in the current culture; for example, 12.5
				// reads "12,5" under a comma-decimal culture. The setter parses with
				// Convert.ToDecimal in that same culture.
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.Amount = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value);
			}
		}
		
		public System.String TransactionId
		{
			get
			{
				System.String data = entity.TransactionId;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.TransactionId = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String DatwelleTro
		{
			get
			{
				System.DateTime? data = entity.DatwelleTro;
				// Date text uses the current culture's format in both directions, so a value read
				// here parses back under the same culture.
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				// Only null maps to null here. An empty string is passed to Convert.ToDateTime,
				// which throws FormatException.
				entity.DatwelleTro = value == null ? (System.DateTime?)null : Convert.ToDateTime(value);
			}
		}
		
		public System.String DateProcessing
		{
			get
			{
				System.DateTime? data = entity.DateProcessing;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.DateProcessing = value == null ? (System.DateTime?)null : Convert.ToDateTime(value);
			}
		}
		
		public System.String DateCrediting
		{
			get
			{
				System.DateTime? data = entity.DateCrediting;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.DateCrediting = value == null ? (System.DateTime?)null : Convert.ToDateTime(value);
			}
		}
		
		public System.String MicrofilmNo
		{
			get
			{
				System.String data = entity.MicrofilmNo;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.MicrofilmNo = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String RejectCode
		{
			get
			{
				System.Int32? data = entity.RejectCode;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				// Convert.ToInt32 accepts only whole-number text within Int32 range. For example,
				// "3" gives 3, "3.0" throws FormatException, and "3000000000" throws
				// OverflowException.
				entity.RejectCode = string.IsNullOrEmpty(value) ? (System.Int32?)null : Convert.ToInt32(value);
			}
		}
		
		public System.String CurrencyFees
		{
			get
			{
				System.String data = entity.CurrencyFees;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.CurrencyFees = value == null ? null : Convert.ToString(value);
			}
		}
		
		public System.String FeesAmount
		{
			get
			{
				System.Decimal? data = entity.FeesAmount;
				return data == null ? System.String.Empty : Convert.ToString(data);
			}
			
			set
			{
				entity.FeesAmount = string.IsNullOrEmpty(value) ? (System.Decimal?)null : Convert.ToDecimal(value);
			}
		}			


		private esEsrStatement entity;
	}
	}
}
