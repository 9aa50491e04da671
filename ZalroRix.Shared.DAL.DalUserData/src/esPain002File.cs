/*
 * Base entity for one Pain002File row, exposing its key, message identification and XML payload as
 * typed properties backed by EntitySpaces column storage. Loading by key uses either a dynamic
 * query or the configured stored procedure, chosen by the connection's access type or by an
 * explicit argument. SetProperty routes named values by their type and sends text through the
 * esStrings helper for parsing. A cached Pain002FileQuery is wired to this entity's load callback
 * and connection before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Encapsulates the 'Pain002File' table
/// </summary>

[Serializable]
[DataContract(IsReference=false)]
public abstract class esPain002File : esEntity
{
	[NonSerialized]
	private esStrings esstrings;

    [IgnoreDataMember]
	private Pain002FileQuery query;

		
	public esPain002File()
	{
	}
	
	/// <summary>
	/// Loads the record with the given primary key
	/// </summary>
	/// <param name="pain002FileId"></param>
	/// <returns>true if the load succeeds</returns>
	public virtual bool LoadByPrimaryKey(System.Guid pain002FileId)
	{
		// DynamicSQL builds a WHERE clause on the key; any other access type calls the procedure
		// named by es.spLoadByPrimaryKey.
		if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			return this.LoadByPrimaryKeyDynamic(pain002FileId);
		else
			return this.LoadByPrimaryKeyStoredProcedure(pain002FileId);
	}	

	/// <summary>
	/// Loads the record with the given primary key using the given access type
	/// </summary>
	/// <returns>true if the load succeeds</returns>
	public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid pain002FileId)
	{
		if (sqlAccessType == esSqlAccessType.DynamicSQL)
			return this.LoadByPrimaryKeyDynamic(pain002FileId);
		else
			return this.LoadByPrimaryKeyStoredProcedure(pain002FileId);
	}
	
	private bool LoadByPrimaryKeyDynamic(System.Guid pain002FileId)
	{
		Pain002FileQuery query = new Pain002FileQuery();
		query.Where(query.Pain002FileId == pain002FileId);
		return this.Load(query);
	}
	
	private bool LoadByPrimaryKeyStoredProcedure(System.Guid pain002FileId)
	{
		 esParameters parms = new esParameters();
		parms.Add("Pain002FileId",pain002FileId);
		// Passes the key as the parameter Pain002FileId to the procedure named in the provider
		// metadata.
		return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);	
	}

	[DataMember(EmitDefaultValue = false)]
	public virtual System.Guid? Pain002FileId
	{
		get
		{
			return base.GetSystemGuid(Pain002FileMetadata.ColumnNames.Pain002FileId);
		}
		
		set
		{
			// OnPropertyChanged is raised only when SetSystemGuid returns true.
			if(base.SetSystemGuid(Pain002FileMetadata.ColumnNames.Pain002FileId, value))
			{
				OnPropertyChanged("Pain002FileId");
			}
		}
	}
	
	[DataMember(EmitDefaultValue = false)]
	public virtual System.String MessageIdentification
	{
		get
		{
			return base.GetSystemString(Pain002FileMetadata.ColumnNames.MessageIdentification);
		}
		
		set
		{
			if(base.SetSystemString(Pain002FileMetadata.ColumnNames.MessageIdentification, value))
			{
				OnPropertyChanged("MessageIdentification");
			}
		}
	}
	
	[DataMember(EmitDefaultValue = false)]
	public virtual System.Byte[] XmlData
	{
		get
		{
			return base.GetSystemByteArray(Pain002FileMetadata.ColumnNames.XmlData);
		}
		
		set
		{
			if(base.SetSystemByteArray(Pain002FileMetadata.ColumnNames.XmlData, value))
			{
				OnPropertyChanged("XmlData");
			}
		}
	}

	#region String Properties
	
	override public void SetProperties(IDictionary values)
	{
		foreach (string propertyName in values.Keys)
		{
			this.SetProperty(propertyName, values[propertyName]);
		}
	}
	
	override public void SetProperty(string name, object value)
	{
		IColumn column = this.Meta.Columns.FindByPropertyName(name);
		if (column != null)
		{
			// Null and string values go through esStrings, which parses text; for example, GUID
			// text given for Pain002FileId becomes a Guid. A string for XmlData matches no case
			// and is ignored.
			if (value == null || value is System.String)
			{
				switch (name)
				{
					case "Pain002FileId" : this.str().Pain002FileId = (string)value; break;						
					case "MessageIdentification" : this.str().MessageIdentification = (string)value; break;						
					default:
						break; 
				}
			}
			else
			{
				// Non-string values are assigned by matching type; a non-string
				// MessageIdentification falls to default and is ignored.
				switch (name)
				{
					case "Pain002FileId": 
					
						if (value == null || value is System.Guid)
							this.Pain002FileId = (System.Guid?)value;
							OnPropertyChanged("Pain002FileId");
						break; 
						
					case "XmlData": 
					
						if (value == null || value is System.Byte[])
							this.XmlData = (System.Byte[])value;
							OnPropertyChanged("XmlData");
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

	/// <summary>
	/// Created on first use and then reused; it is not serialized, so it is rebuilt after
	/// deserialization.
	/// </summary>
	public esStrings str()
	{
		if (esstrings == null)
		{
			esstrings = new esStrings(this);
		}
		
		return esstrings;
	}
	
	public sealed class esStrings
	{
		public esStrings(esPain002File entity)
		{
			this.entity = entity;
		}
		
		
		public System.String Pain002FileId
		{
			get
			{
				System.Guid? data = entity.Pain002FileId;
				// A null key reads as an empty string, unlike MessageIdentification, which reads
				// as null.
				return data == null ? String.Empty : data.ToString();
			}
			
			set
			{
				// new Guid(value) throws FormatException on malformed text. Null or an empty
				// string clears the value.
				System.Guid? data = String.IsNullOrEmpty(value) ? null : new System.Guid(value);
				entity.Pain002FileId = data;
			}
		}
			
				
		public System.String MessageIdentification
		{
			get
			{
				System.String data = entity.MessageIdentification;
				return data == null ? null : data.ToString();
			}
			
			set
			{
				System.String data = value == null ? null : value;
				entity.MessageIdentification = data;
			}
		}
			

		private esPain002File entity;
	}
	#endregion
	
	#region Query Logic

	
	protected override IMetadata Meta
	{
		get { return Pain002FileMetadata.Meta(); }
	}
	

	/// <summary>
	/// Created on first access and wired through InitQuery; after Load(query) runs, this returns
	/// the query that was passed in.
	/// </summary>
	public Pain002FileQuery Query
	{
		get
		{
			if (this.query == null)
			{
				this.query = new Pain002FileQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
	}

	public bool Load(Pain002FileQuery query)
	{
		// Replaces the cached query so Query returns the one passed in, then wires it before
		// loading.
		this.query = query;
		this.InitQuery(this.query);
		return this.Query.Load();
	}

	protected void InitQuery(Pain002FileQuery query)
	{
		// Sends loaded rows to OnQueryLoaded; a query that already has a connection keeps it, and
		// otherwise it takes this entity's connection.
		query.OnLoadDelegate = this.OnQueryLoaded;

		if (!query.es2.HasConnection)
		{
			query.es2.Connection = ((IEntity)this).Connection;
		}
	}

	#endregion
}
}
