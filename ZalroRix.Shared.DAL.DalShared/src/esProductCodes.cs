/*
 * Abstract base of the ProductCodes entity. It gives typed properties over six columns, loading by
 * the two-part key CodeName plus OnlineShopName, setters by property name, and string accessors.
 * LoadByPrimaryKey chooses dynamic SQL or a stored procedure. The dynamic path builds a
 * ProductCodesQuery and hands it to Load, which wires the query to this entity through InitQuery
 * before running it. SetProperty sends string or null values through esStrings conversion and
 * other values through the typed properties; names that are not in the metadata fall back to
 * existing columns. Each typed setter raises OnPropertyChanged only when the base setter reports a
 * change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{

[Serializable]
[System.Runtime.Serialization.DataContract]
abstract public class esProductCodes : esEntity
{
	/// <summary>
	/// esstrings is created by the first str() call and is never serialized. query is left out of
	/// data-contract serialization and rebuilt lazily by Query.
	/// </summary>
	[System.NonSerialized]
	private esStrings esstrings;

	[System.Runtime.Serialization.IgnoreDataMember]
	private ProductCodesQuery query;	
	public esProductCodes()
	{
	}

	/// <summary>
	/// The access type comes from the entity's connection, and any value other than DynamicSQL
	/// takes the stored-procedure path. The result is whatever the chosen load returns.
	/// </summary>
	public virtual bool LoadByPrimaryKey( System.String codeName, System.String onlineShopName)
	{
		if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			return this.LoadByPrimaryKeyDynamic(codeName, onlineShopName); 	
		else
			return LoadByPrimaryKeyStoredProcedure(codeName, onlineShopName);
	}

	/// <summary>
	/// Same choice as the overload above, but the caller supplies the access type instead of the
	/// connection.
	/// </summary>
	public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String codeName, System.String onlineShopName)
	{
		if (sqlAccessType == esSqlAccessType.DynamicSQL)
			return this.LoadByPrimaryKeyDynamic(codeName, onlineShopName); 	
		else
			return LoadByPrimaryKeyStoredProcedure(codeName, onlineShopName);
	}
	
	private bool LoadByPrimaryKeyDynamic(System.String codeName, System.String onlineShopName)
	{
		ProductCodesQuery query = new ProductCodesQuery();
		// Both key columns are compared, so only the row matching CodeName and OnlineShopName
		// together is loaded.
		query.Where(query.CodeName == codeName, query.OnlineShopName == onlineShopName);
		return this.Load(query);
	}
	
	private bool LoadByPrimaryKeyStoredProcedure(System.String codeName, System.String onlineShopName)
	{
		esParameters parms = new esParameters();
		// The parameters are named after the key columns and go to the procedure named by
		// es.spLoadByPrimaryKey.
		parms.Add("CodeName", codeName);
		parms.Add("OnlineShopName", onlineShopName);
		return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
	}

	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.String CodeName
	{
		get
		{
			return base.GetSystemString(ProductCodesMetadata.ColumnNames.CodeName);
		}
		
		set
		{
			// OnPropertyChanged fires only when SetSystemString reports that the stored value
			// changed.
			if(base.SetSystemString(ProductCodesMetadata.ColumnNames.CodeName, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.CodeName);
		}
	}
	
	
	
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.String OnlineShopName
	{
		get
		{
			return base.GetSystemString(ProductCodesMetadata.ColumnNames.OnlineShopName);
		}
		
		set
		{
			if(base.SetSystemString(ProductCodesMetadata.ColumnNames.OnlineShopName, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.OnlineShopName);
		}
	}
	
	
	
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.Int64? CodeId
	{
		get
		{
			return base.GetSystemInt64(ProductCodesMetadata.ColumnNames.CodeId);
		}
		
		set
		{
			if(base.SetSystemInt64(ProductCodesMetadata.ColumnNames.CodeId, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.CodeId);
		}
	}
	
	
	
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.String Description
	{
		get
		{
			return base.GetSystemString(ProductCodesMetadata.ColumnNames.Description);
		}
		
		set
		{
			if(base.SetSystemString(ProductCodesMetadata.ColumnNames.Description, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.Description);
		}
	}
	
	
	
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.Boolean? IsOpenLicence
	{
		get
		{
			return base.GetSystemBoolean(ProductCodesMetadata.ColumnNames.IsOpenLicence);
		}
		
		set
		{
			if(base.SetSystemBoolean(ProductCodesMetadata.ColumnNames.IsOpenLicence, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.IsOpenLicence);
		}
	}
	
	
	
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
	public virtual System.Boolean? IsRetail
	{
		get
		{
			return base.GetSystemBoolean(ProductCodesMetadata.ColumnNames.IsRetail);
		}
		
		set
		{
			if(base.SetSystemBoolean(ProductCodesMetadata.ColumnNames.IsRetail, value))
				this.OnPropertyChanged(ProductCodesMetadata.PropertyNames.IsRetail);
		}
	}


	override public void SetProperties(System.Collections.IDictionary values)
	{
		foreach (string propertyName in values.Keys)
		{
			this.SetProperty(propertyName, values[propertyName]);
		}
	}

	override public void SetProperty(string name, object value)
	{
		if (this.Meta.Columns.FindByPropertyName(name) != null)
		{
			// A null value also takes this string path. Example: SetProperty("IsRetail", "true")
			// goes to str().IsRetail, which calls Convert.ToBoolean and stores true;
			// SetProperty("CodeId", "12") stores 12.
			if (value == null || value is System.String)
			{
				switch (name)
				{
					case "CodeName":
						this.str().CodeName = (string)value;
						break;
					
					case "OnlineShopName":
						this.str().OnlineShopName = (string)value;
						break;
					
					case "CodeId":
						this.str().CodeId = (string)value;
						break;
					
					case "Description":
						this.str().Description = (string)value;
						break;
					
					case "IsOpenLicence":
						this.str().IsOpenLicence = (string)value;
						break;
					
					case "IsRetail":
						this.str().IsRetail = (string)value;
						break;
				}
			}
			else
			{
				// Only CodeId, IsOpenLicence and IsRetail are handled for non-string values. A
				// value of another type, such as an Int32 for CodeId, is not assigned, but
				// OnPropertyChanged still fires. A non-string value for CodeName, OnlineShopName
				// or Description matches no case and does nothing.
				switch (name)
				{
					case "CodeId":
					
						if (value == null || value is System.Int64)
							this.CodeId = (System.Int64?)value;
						OnPropertyChanged(ProductCodesMetadata.PropertyNames.CodeId);
						break;
					
					case "IsOpenLicence":
					
						if (value == null || value is System.Boolean)
							this.IsOpenLicence = (System.Boolean?)value;
						OnPropertyChanged(ProductCodesMetadata.PropertyNames.IsOpenLicence);
						break;
					
					case "IsRetail":
					
						if (value == null || value is System.Boolean)
							this.IsRetail = (System.Boolean?)value;
						OnPropertyChanged(ProductCodesMetadata.PropertyNames.IsRetail);
						break;
				}
			}
		}
		else if (base.ContainsColumn(name))
		{
			base.SetColumn(name, value);
		}
		else
		{
			throw new Exception("SetProperty Error: '" + name + "' not found");
		}
	}


	
	/// <summary>
	/// Provides direct access to the values of the properties of 
	/// esProductCodes entity using a String field name. The values and 
	/// logic are the same as using the normal properties. However, 
	/// use of a String field name is not refactoring safe and is 
	/// also slower. If you change strongly typed Properties then you 
	/// MUST update any references ot these properties that are Strings. 
	/// </summary>
	public esStrings str()
	{
		// One esStrings instance is created per entity and reused afterwards.
		if (esstrings == null)
		{
			esstrings = new esStrings(this);
		}
		
		return esstrings;
	}

		
	protected override IMetadata Meta
	{
		get
		{
			return ProductCodesMetadata.Meta();
		}
	}

	
	public ProductCodesQuery Query
	{
		get
		{
			// The first read creates the query and wires it to this entity; later reads return the
			// same object.
			if (this.query == null)
			{
				this.query = new ProductCodesQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
	}	
	
	public bool Load(ProductCodesQuery query)
	{
		// The caller's query replaces the stored one, so later reads of Query return it.
		this.query = query;
		this.InitQuery(this.query);
		
		return this.Query.Load();
	}	

	protected void InitQuery(ProductCodesQuery query)
	{
		// OnQueryLoaded receives the loaded rows. A connection already set on the query is kept;
		// otherwise the entity's own connection is used.
		query.OnLoadDelegate = this.OnQueryLoaded;
		
		if (!query.es2.HasConnection)
		{
			query.es2.Connection = ((IEntity)this).Connection;
		}
	}
	
	#region esStrings
	
	/// <summary>
	/// Strings property accessors are largely designed to support 
	/// DataBinding Scenario's in controls such as the DataGridView 
	/// that want to retrieve and set their values using Strings.
	/// </summary>
	public sealed class esStrings
	{
		public esStrings(esProductCodes entity)
		{
			this.entity = entity;
		}	
		
		public System.String CodeName
		{
			get
			{
				// Convert.ToString returns a null string unchanged, so a null CodeName reads as
				// null, unlike Description.
				System.String data = entity.CodeName;
				return Convert.ToString(data);
			}
			
			set
			{
				entity.CodeName = Convert.ToString(value);
			}
		}
				
		public System.String OnlineShopName
		{
			get
			{
				System.String data = entity.OnlineShopName;
				return Convert.ToString(data);
			}
			
			set
			{
				entity.OnlineShopName = Convert.ToString(value);
			}
		}
		
		public System.String CodeId
		{
			get
			{
				// A null CodeId reads as an empty string, and 42 reads as "42".
				System.Int64? data = entity.CodeId;
				return Convert.ToString(data);
			}
			
			set
			{
				// A non-numeric string such as "abc" throws FormatException, and "12" stores 12.
				entity.CodeId = Convert.ToInt64(value);
			}
		}
				
		public System.String Description
		{
			get
			{
				System.String data = entity.Description;
				// Null is shown as an empty string here, while CodeName and OnlineShopName pass
				// null through.
				if (data == null)
					return String.Empty;
				return Convert.ToString(data);
			}
			
			set
			{
				if(value == null)
					entity.Description = null;
				else
					entity.Description = Convert.ToString(value);
			}
		}
		
		public System.String IsOpenLicence
		{
			get
			{
				// A null value reads as an empty string, and true reads as "True".
				System.Boolean? data = entity.IsOpenLicence;
				return Convert.ToString(data);
			}
			
			set
			{
				// Convert.ToBoolean accepts "true" or "False" in any letter case and throws
				// FormatException for other text such as "yes".
				entity.IsOpenLicence = Convert.ToBoolean(value);
			}
		}
		
		public System.String IsRetail
		{
			get
			{
				System.Boolean? data = entity.IsRetail;
				return Convert.ToString(data);
			}
			
			set
			{
				entity.IsRetail = Convert.ToBoolean(value);
			}
		}
		
	
		private esProductCodes entity;
	}
	#endregion
	
	
}

}
