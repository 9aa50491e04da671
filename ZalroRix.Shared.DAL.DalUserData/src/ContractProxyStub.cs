/*
 * Wraps one Contract entity in a serializable shape. Each column is a public property that reads
 * through to the entity, and the row state, modified column list and extra columns travel with it.
 * On the sending side, IncludeColumn decides which column values are emitted, and a getter returns
 * null when its column is left out. On the receiving side, the property setters write into a new
 * entity and esRowState then restores its tracking state. ContractCollectionProxyStub creates one
 * of these for each entity it packs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "ContractProxyStub")]
	public class ContractProxyStub 
	{
		#region Constructors

		/// <summary>
		/// Every constructor and the Entity setter assign entity and theEntity together, so the
		/// typed and untyped references name one object.
		/// </summary>
		public ContractProxyStub()
		{ 
			theEntity = this.entity = new Contract();
		}	

		public ContractProxyStub(Contract obj)
		{ 
			theEntity = this.entity = obj;
		}	

		public ContractProxyStub(Contract obj, bool dirtyColumnsOnly)
		{ 
			theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

	    public static implicit operator Contract(ContractProxyStub entity)
		{
			return entity.Entity;
		}
		
		#endregion
	
		#region GetEntityType
		
		public Type GetEntityType()
		{
			return typeof(Contract);
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// The key skips IncludeColumn, so it is emitted even when other columns are excluded. For
		/// a deleted entity it reads the original column value instead of the current property.
		/// </summary>
		public System.Nullable<System.Int32> ContractId
		{
			get
			{
				if(Entity.es.IsDeleted)
				{
					return (System.Nullable<System.Int32>)Entity.GetOriginalColumnValue(ZalroRix.Shared.DAL.DalUserData.ContractMetadata.ColumnNames.ContractId);
				}
				
				return Entity.ContractId;
			}
			set { Entity.ContractId = value; }
		}
		
		/// <summary>
		/// Like every other column getter, this returns null when IncludeColumn excludes the
		/// column. That is why a nullable type is used, even though the metadata does not mark
		/// Iso20022 as nullable.
		/// </summary>
		public System.Nullable<System.Int32> Iso20022
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.Iso20022) ? (System.Nullable<System.Int32>)Entity.Iso20022 : default(System.Nullable<System.Int32>);
			}
			
			set { this.Entity.Iso20022 = (System.Nullable<System.Int32>)(value); }
			
		}
		
		public System.String ContractNo
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ContractNo) ? Entity.ContractNo : null;
			}
			
			set { this.Entity.ContractNo = value; }
			
		}
		
		public System.String BankTechnicalName
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.BankTechnicalName) ? Entity.BankTechnicalName : null;
			}
			
			set { this.Entity.BankTechnicalName = value; }
			
		}
		
		public System.String BankConnectionTypeName
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.BankConnectionTypeName) ? Entity.BankConnectionTypeName : null;
			}
			
			set { this.Entity.BankConnectionTypeName = value; }
			
		}
		
		public System.String Password
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.Password) ? Entity.Password : null;
			}
			
			set { this.Entity.Password = value; }
			
		}
		
		public System.String Description
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.Description) ? Entity.Description : null;
			}
			
			set { this.Entity.Description = value; }
			
		}
		
		public System.String LoginInfo
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.LoginInfo) ? Entity.LoginInfo : null;
			}
			
			set { this.Entity.LoginInfo = value; }
			
		}
		
		public System.String ConfigInfo
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ConfigInfo) ? Entity.ConfigInfo : null;
			}
			
			set { this.Entity.ConfigInfo = value; }
			
		}
		
		public System.String ConnectionInfo
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ConnectionInfo) ? Entity.ConnectionInfo : null;
			}
			
			set { this.Entity.ConnectionInfo = value; }
			
		}
		
		public System.String ValnerelContractId
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ValnerelContractId) ? Entity.ValnerelContractId : null;
			}
			
			set { this.Entity.ValnerelContractId = value; }
			
		}
		
		public System.String ValnerelClearingNo
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ValnerelClearingNo) ? Entity.ValnerelClearingNo : null;
			}
			
			set { this.Entity.ValnerelClearingNo = value; }
			
		}
		
		public System.String ContractName
		{
			get
			{
				return IncludeColumn(ContractMetadata.ColumnNames.ContractName) ? Entity.ContractName : null;
			}
			
			set { this.Entity.ContractName = value; }
			
		}
		

		/// <summary>
		/// The public, serializable face of TheRowState; the value is the name of the entity's row
		/// state, such as "Modified".
		/// </summary>
		public string esRowState 
		{
			get { return TheRowState; }
			set { TheRowState = value;}
		}
		
		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns 
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// The XML form of the extra columns, since esExtraColumns is excluded from XML; each
		/// key/value pair becomes a DictionaryEntry. An entity with no extra columns gives an empty
		/// array.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] de = new DictionaryEntry[extraColumns.Count];
				
				int i = 0;
				
				foreach (KeyValuePair<string, object> kvp in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					de[i] = entry;
					i += 1;
				}
				
				return de;
			}
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read; a duplicate key throws.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				
				// The rebuilt dictionary is handed to the entity in one call.
				this.Entity.SetExtraColumns(extraColumns);
			}
		}	
		
		/// <summary>
		/// Not serialized, so after binary deserialization it is null until Entity creates a new
		/// Contract.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Contract entity = null;

		/// <summary>
		/// Creates an empty Contract on first access when none is set, so the setters always have a
		/// target during deserialization.
		/// </summary>
		[XmlIgnore]
		public Contract Entity
		{
			get
			{
				if (entity == null)
				{
					theEntity = entity = new Contract();
				}
				
				return entity;
			}
			set { theEntity = entity = value; }
		}
		#endregion

		#region Private Stuff

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so a received stub has it false, and IncludeColumn then includes every
		/// column of a non-deleted entity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// The setter first accepts changes, which clears tracking, and then forces the state, so a
		/// received stub ends up with only the sent state. For example, "Modified" makes the row
		/// state Modified and keeps the columns the setters changed.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();
			}

			set
			{
				// Any value not matched below leaves the entity untouched.
				switch (value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified":
						// The modified column list is copied before AcceptChanges clears it, then
						// put back after the state is forced.
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = esDataRowState.Modified;
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						theEntity.MarkAsDeleted();
						break;
				}
				
				return;
			}
		}
		
		/// <summary>
		/// With dirtyColumnsOnly, a column is included only if it is listed as modified, even on a
		/// deleted entity. Otherwise every column is included unless the entity is deleted. For
		/// example, a deleted contract sent with dirtyColumnsOnly false emits only ContractId among
		/// its columns, because every other getter returns null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			if (dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null && 
					theEntity.es.ModifiedColumns.Contains(columnName))
				{
					includeColumn = true;
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				includeColumn = true;
			}
			
			return includeColumn;
		}

		#endregion
	}
}
