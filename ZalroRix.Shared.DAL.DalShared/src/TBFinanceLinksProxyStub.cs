using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalShared
{
///<summary>
/// Serializable serialization proxy stub for the entity <c>TBFinanceLinks</c>.
///</summary>
[Serializable]
[XmlType(TypeName = "TBFinanceLinksProxyStub")]
public class TBFinanceLinksProxyStub
{
	#region Constructors 
	/// <summary>Default constructor.</summary>
	public TBFinanceLinksProxyStub()
	{
		// Both fields point at the same entity: theEntity drives row state and column filtering,
		// while entity backs the Entity property.
		this.theEntity = this.entity = new TBFinanceLinks();
	}
	
	/// <summary>
	/// Use this constructor to create a Serializable TBFinanceLinksProxyStub 
	/// that can easily be sent accross the wire (.NET Remoting or Web Services)
	/// that represents the loaded / populated / hydrated entity TBFinanceLinks.
	/// </summary>
	/// <param name="obj">Loaded entity TBFinanceLinks to base the proxy stub on.</param>
	public TBFinanceLinksProxyStub(TBFinanceLinks obj)
	{
		// Both fields must be set, because TheRowState and IncludeColumn read theEntity and would
		// fail if it were left null.
		this.theEntity = this.entity = obj;
	}

	/// <summary>
	/// Use this constructor to create a Serializable (.NET Remoting or Web Services) proxy stub.
	/// <para>dirtyColumnsOnly = for updates: only Columns that were dirty are included in the Proxy.</para>
	/// <para>For inserts, the dirtyColumnsOnly is the same as the full version.</para>
	/// </summary>
	/// <param name="obj">Loaded entity TBFinanceLinks to base the proxy stub on.</param>
	/// <param name="dirtyColumnsOnly">primary key columns are only included for deletes.</param>
	public TBFinanceLinksProxyStub(TBFinanceLinks obj, bool dirtyColumnsOnly)
	{
		// With dirtyColumnsOnly false every column is sent unless the entity is deleted; with true
		// only columns listed in ModifiedColumns are sent.
		this.theEntity = this.entity = obj;
		this.dirtyColumnsOnly = dirtyColumnsOnly;
	}
	#endregion
	
	#region Static operators
	/// <summary>
	/// Goal of this operator ist to be able to return src.Entity without ever having to 
	/// execute a foo = src.Entity call from client/user code. It is not exposed on other stub classes.
	/// Ok so the following is possible: 
	///     TBFinanceLinksProxyStub src;
	///     TBFinanceLinks foo = src;
	///   
	/// </summary>
	public static implicit operator TBFinanceLinks(TBFinanceLinksProxyStub entity)
	{
		// A null stub throws here, because Entity is read without a check.
		return entity.Entity;
	}
	#endregion

	/// <summary>
	/// Gets the type of this entity.
	/// </summary>
	/// <returns>The Type object for the entity type.</returns>
	public Type GetEntityType()
	{
		return typeof(TBFinanceLinks);
	}
	
	#region Public Properties 

	///<summary>
	///	Proxy Stub wrapper around entity primary column named 'DSN'. Additional v3.0 metadata for advanced codegen related to this property: Type=int, Size=10, Prec=10, IsInPrimaryKey=true, IsAutoIncrement=true
	///</summary>
	public System.Nullable<System.Int32> Dsn
	{
		get
		{
			// the idea is to have the odle value if we are deleted.
			if (this.Entity.es.IsDeleted)
			{
				// A deleted entity no longer carries a usable current key, so the key loaded from
				// the database is sent so the delete can find its row.
				return (System.Int32?) this.Entity.GetOriginalColumnValue("DSN");
			}
			else
			{
				return this.Entity.Dsn;
			}
		}
		// The setter writes straight through to the entity and ignores the dirtyColumnsOnly
		// filter.
		set { this.Entity.Dsn = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'Typ'. Additional v3.0 metadata for advanced codegen related to this property: Type=smallint, Size=5, Prec=5, IsNullable=true
	///</summary>
	public System.Nullable<System.Int16> Typ
	{
		get
		{
			// An excluded column reads as null, so a receiver cannot tell "not sent" from "null in
			// the database".
			if (this.IncludeColumn("Typ"))
				return this.Entity.Typ; 
			else
				return default(System.Nullable<System.Int16>);
		}
		set { this.Entity.Typ = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'BankId'. Additional v3.0 metadata for advanced codegen related to this property: Type=int, Size=10, Prec=10, IsNullable=true
	///</summary>
	public System.Nullable<System.Int32> BankId
	{
		get
		{
			if (this.IncludeColumn("BankId"))
				return this.Entity.BankId; 
			else
				return default(System.Nullable<System.Int32>);
		}
		set { this.Entity.BankId = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'Icon'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String Icon
	{
		get
		{
			if (this.IncludeColumn("Icon"))
				return Entity.Icon; 
			else
				return null;
		}
		set { this.Entity.Icon = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'Bezeichnung'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String Bezeichnung
	{
		get
		{
			if (this.IncludeColumn("Bezeichnung"))
				return Entity.Bezeichnung; 
			else
				return null;
		}
		set { this.Entity.Bezeichnung = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'URLDe'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String URLDe
	{
		get
		{
			if (this.IncludeColumn("URLDe"))
				return Entity.URLDe; 
			else
				return null;
		}
		set { this.Entity.URLDe = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'URLFr'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String URLFr
	{
		get
		{
			if (this.IncludeColumn("URLFr"))
				return Entity.URLFr; 
			else
				return null;
		}
		set { this.Entity.URLFr = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'URLIt'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String URLIt
	{
		get
		{
			if (this.IncludeColumn("URLIt"))
				return Entity.URLIt; 
			else
				return null;
		}
		set { this.Entity.URLIt = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'URLEn'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=250, Prec=0, IsNullable=true
	///</summary>
	public System.String URLEn
	{
		get
		{
			if (this.IncludeColumn("URLEn"))
				return Entity.URLEn; 
			else
				return null;
		}
		set { this.Entity.URLEn = value; }
	}
	
	///<summary>
	///	Proxy Stub wrapper around entity column named 'VALNERELClearingNo'. Additional v3.0 metadata for advanced codegen related to this property: Type=nvarchar, Size=50, Prec=0, IsNullable=true
	///</summary>
	public System.String VALNERELClearingNo
	{
		get
		{
			if (this.IncludeColumn("VALNERELClearingNo"))
				return Entity.VALNERELClearingNo; 
			else
				return null;
		}
		set { this.Entity.VALNERELClearingNo = value; }
	}
	
	/// <summary>
	/// Row state travels as the enum name text, for example "Modified", and is restored by
	/// TheRowState on the receiving side.
	/// </summary>
	public System.String esRowState
	{
		get
		{
			return this.TheRowState;
		}
		set
		{
			this.TheRowState = value;
		}
	}
	#endregion

	#region privates

	/// <summary>
	/// The setter appends to the existing list rather than replacing it, so assigning twice leaves
	/// duplicate names.
	/// </summary>
	public System.Collections.Generic.List<System.String> ModifiedColumns
	{
		get
		{
			return this.Entity.es.ModifiedColumns;
		}
		set
		{
			this.Entity.es.ModifiedColumns.AddRange(value);
		}
	}

	#region esQueryItem support properties

	///<summary>
	/// Extra columns (user defined columns) we pull into the Entity objects through QueryItems.
	///</summary>
	[XmlIgnore]
	public System.Collections.Generic.Dictionary<string, Object> esExtraColumns
	{
		get { return this.Entity.GetExtraColumns(); }
		set { this.Entity.SetExtraColumns(value); }
	}
	/// <summary>
	/// The extra columns as an XML serializable array of key/value entries.
	/// </summary>
	[XmlArray("_x_ExtraColumns")]
	[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
	public DictionaryEntry[] _x_ExtraColumns
	{
		get
		{
			Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();

			// The array is sized to the dictionary count, so an entity with no extra columns gives
			// an empty array, not null.
			DictionaryEntry[] array = new DictionaryEntry[extraColumns.Count];

			int i = 0;

			foreach (KeyValuePair<string, Object> kvp in extraColumns)
			{
				DictionaryEntry de = new DictionaryEntry();
				de.Key = kvp.Key;
				de.Value = kvp.Value;
				array[i] = de;
				i += 1;
			}

			return array;
		}

		set
		{
			Dictionary<string, object> extraColumns = new Dictionary<string, object>();

			for (int i = 0; i < value.Length; i++)
			{
				// A repeated key throws on Add.
				extraColumns.Add((string)value[i].Key, value[i].Value);
			}

			this.Entity.SetExtraColumns(extraColumns);
		}
	}
	#endregion

	/// <summary>
	/// Entity is left out of XML and binary serialization; the wire form is carried only by the
	/// column properties and esRowState.
	/// </summary>
	[XmlIgnore]
	public TBFinanceLinks Entity
	{
		get
		{
			// After deserialization entity is null, so a fresh entity is made here and theEntity
			// is re-pointed at it before any property setter writes to it.
			if (this.entity == null)
			{
				this.theEntity = this.entity = new TBFinanceLinks();
			}

			return this.entity;
		}
		set
		{
			// Both fields are set, so theEntity stays on the same object the properties read and
			// write.
			this.theEntity = this.entity = value;
		}
	}
	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	public TBFinanceLinks entity;
	
	protected string TheRowState
	{
		get
		{
			// This reads theEntity, not Entity, so it throws if theEntity was never set.
			return this.theEntity.es.RowState.ToString();
		}
		set
		{
			if (value == "Unchanged")
			{
				// AcceptChanges runs first in every branch so the entity starts from a clean state
				// before the wanted state is applied. Any text not listed leaves the state as it
				// is.
				this.theEntity.AcceptChanges();
			}
			else if (value == "Added")
			{
				this.theEntity.AcceptChanges();
				this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
			}
			else if (value == "Modified")
			{
				List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
				this.theEntity.AcceptChanges();
				this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
				this.theEntity.es.ModifiedColumns.AddRange(modified);
			}
			else if (value == "Deleted")
			{
				this.theEntity.AcceptChanges();
				// MarkAsDeleted is used instead of setting RowState, so the entity goes through
				// its delete path and original values stay readable for Dsn.
				this.theEntity.MarkAsDeleted();
			}
		}
	}
	[NonSerialized]
	[XmlIgnore]
	[CLSCompliant(false)]
	protected esEntity theEntity = null;
	
	[NonSerialized]
	[XmlIgnore]
	protected bool dirtyColumnsOnly = false;
	
	protected bool IncludeColumn(string columnName)
	{
		bool include = false;
		
		if (this.dirtyColumnsOnly)
		{
			// A null ModifiedColumns list means no column is included, even on an insert.
			if ((this.theEntity.es.ModifiedColumns != null) && this.theEntity.es.ModifiedColumns.Contains(columnName))
				include = true;
		}
		else
		{
			// In full mode a deleted entity sends no non-key columns; only Dsn is still sent,
			// through its own getter.
			if (!this.theEntity.es.IsDeleted)
				include = true;
		}
		
		return include;
	}
	
	#endregion
	
}
}
